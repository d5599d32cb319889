using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts a built program under mono, as a user does, in a folder of its own.
    /// </summary>
    static class Programma
    {
        public static string Qui(string nome) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nome);

        public static string NuovaCartella()
        {
            string cartella = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(cartella);
            return cartella;
        }

        /// <summary>Returns what the program printed. With no display a message box can't wait: it ends the run with an error.</summary>
        public static string Avvia(string cartella, string exe, params string[] argomenti)
        {
            var info = new ProcessStartInfo("mono", Qui(exe) + " " + string.Join(" ", argomenti))
            {
                WorkingDirectory = cartella,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            info.EnvironmentVariables.Remove("DISPLAY");
            // As on Windows, whose ANSI code page isn't UTF-8, the system's default encoding isn't UTF-8.
            info.EnvironmentVariables["LC_ALL"] = "C";
            using (var processo = Process.Start(info))
            {
                string uscita = processo.StandardOutput.ReadToEnd();
                Assert.True(processo.WaitForExit(60000));
                Assert.Equal(0, processo.ExitCode);
                return uscita;
            }
        }
    }
}
