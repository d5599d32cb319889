/*
 * Marks invoices listed in a zip archive as sent, using command-line arguments. Main reads a zip
 * path, a type byte and a date, opens the archive and calls AssegnaInviata for each file entry.
 * The flag passed to AssegnaInviata is true only when the type is 1, and every call gets the same
 * date. AssegnaInviat works against an Access database through Jet OLE DB. It inserts a fixed row,
 * prints the table's rows, updates matching rows in elenco, then waits for Enter.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.IO.Compression;

namespace SegnaFattureInviate
{
    static partial class Module1
    {
        [STAThread]
        public static void Main(string[] args)
        {
            try
            {
                Console.Title = "Segna fatture inviate";
                // With no arguments the program exits silently; one or two arguments make the
                // indexing below throw, and the catch turns that into a message box.
                if (args.Length <= 0)
                    return;
                string FileRiferimento = args[0];
                // The type is converted to a byte, so non-numeric text or values outside 0 to 255
                // throw here.
                byte Tipo = Conversions.ToByte(args[1]);
                DateTime MeseAnno = Conversions.ToDate(args[2]);
                // Dir returns an empty string when no file matches the path, in which case nothing
                // is processed or printed.
                if (FileSystem.Dir(FileRiferimento, FileAttribute.Archive) != "")
                {
                    using (ZipArchive archive = ZipFile.OpenRead(FileRiferimento))
                    {
                        foreach (ZipArchiveEntry entry in archive.Entries)
                        {
                            // Directory entries in a zip have an empty Name, so only file entries
                            // are passed on.
                            if (!string.IsNullOrEmpty(entry.Name))
                            {
                                // Only a type of 1 passes true; any other value, such as 0 or 2,
                                // passes false.
                                if (Tipo == 1)
                                {
                                    AssegnaInviata(entry.Name, true, MeseAnno);
                                }
                                else
                                {
                                    AssegnaInviata(entry.Name, false, MeseAnno);
                                }
                            }
                        }
                    }

                    // Printed only after every entry has been handled, echoing the type and date
                    // between the > and < markers.
                    Console.WriteLine("Elenco completato.>" + Conversions.ToString(Tipo) + "<" + Conversions.ToString(MeseAnno));
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // Any failure, from argument conversion to reading the zip, ends here as a message
                // box and is not rethrown.
                Interaction.MsgBox("Prg:Mail " + Information.Err().Description + " err line:" + Conversions.ToString(Information.Erl()), MsgBoxStyle.OkOnly);
                ProjectData.ClearProjectError();
            }
        }
        // Percorso del database Access
        private const string percorsoDatabase = @"C:\Percorso\Al\Tuodb.mdb";

        // Stringa di connessione
        private const string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + percorsoDatabase + ";User Id=admin;Password=;";

        public static void AssegnaInviat(string NomeFile)
        {
            // Inserimento di dati
            using (System.Data.OleDb.OleDbConnection connection = new System.Data.OleDb.OleDbConnection(connectionString))
            {
                connection.Open();

                // OleDb binds ? placeholders by position, so the parameter names are ignored and
                // the order of the Add calls must follow the column order.
                string query = "INSERT INTO NomeTabella (Campo1, Campo2) VALUES (?, ?)";

                using (System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@Campo1", "Valore1");
                    command.Parameters.AddWithValue("@Campo2", "Valore2");

                    int rowsAffected = command.ExecuteNonQuery();
                    Console.WriteLine("Record inseriti: " + Conversions.ToString(rowsAffected));
                }
            }

            // Recupero dei dati
            using (System.Data.OleDb.OleDbConnection connection = new System.Data.OleDb.OleDbConnection(connectionString))
            {
                connection.Open();

                string query = "SELECT * FROM NomeTabella";

                using (System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(query, connection))
                {
                    using (System.Data.OleDb.OleDbDataReader reader = command.ExecuteReader())
                    {
                        Console.WriteLine("Records presenti nella tabella:");

                        while (reader.Read())
                        {
                            Console.WriteLine("ID: " + reader["ID"].ToString() + " - Campo1: " + reader["Campo1"].ToString());
                        }
                    }
                }
                // Aggiornamento dei dati all'interno della tabella elenco
                query = "UPDATE elenco SET trovato = 'si' WHERE nome LIKE ?";

                // The reader's using block has already closed it, so this command can reuse the
                // same open connection.
                using (System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(query, connection))
                {
                    // The % wildcards around the value make LIKE match any nome containing rossi,
                    // for example mrossi2.
                    command.Parameters.AddWithValue("@nome", "%rossi%");

                    int rowsAffected = command.ExecuteNonQuery();
                    Console.WriteLine("Record aggiornati: " + Conversions.ToString(rowsAffected));
                }
            }

            // Attendere l'input dell'utente per terminare
            Console.ReadLine();
        }
    }
}
