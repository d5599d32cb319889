/*
 * Tests run SegnaFattureInviate.exe under mono in a fresh folder. Each run uses a SQLite database
 * built from elenco.sql, whose five rows all start not sent, and a zip with two invoice entries
 * and a folder entry. After each run Inviate reads back the rows marked sent, so the assertions
 * check which file, month and year the program changed.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests
{
    public class SegnaFattureInviateTests
    {
        // Under Mono the sample's database path is one file name in the current folder.
        const string Database = @"C:\Percorso\Al\Tuodb.mdb";

        static SqliteConnection Apri(string cartella)
        {
            var connessione = new SqliteConnection("Data Source=" + Path.Combine(cartella, Database));
            connessione.Open();
            return connessione;
        }

        /// <summary>A database made from the schema, every row not sent, and a zip of two invoices and a folder.</summary>
        static string Prepara()
        {
            string cartella = Programma.NuovaCartella();
            using (var connessione = Apri(cartella))
            using (var comando = connessione.CreateCommand())
            {
                // Rows for 00001 in April 2026 and 00002 in 2025 share names with zip entries, so
                // the March 2026 test shows that both month and year filter; 00003 is in March
                // 2026 but not in the zip.
                comando.CommandText = File.ReadAllText(Programma.Qui("elenco.sql")) +
                    "INSERT INTO elenco VALUES ('IT01234567890_00001.xml', 3, 2026, 0), ('IT01234567890_00002.xml', 3, 2026, 0)," +
                    " ('IT01234567890_00003.xml', 3, 2026, 0), ('IT01234567890_00001.xml', 4, 2026, 0), ('IT01234567890_00002.xml', 3, 2025, 0);";
                comando.ExecuteNonQuery();
            }
            using (var zip = ZipFile.Open(Path.Combine(cartella, "fatture.zip"), ZipArchiveMode.Create))
            {
                zip.CreateEntry("IT01234567890_00001.xml");
                // The folder entry must match no row, since only two rows end up sent.
                zip.CreateEntry("sottocartella/");
                zip.CreateEntry("IT01234567890_00002.xml");
            }
            return cartella;
        }

        /// <summary>
        /// Each sent row comes back as "nome mese/anno", sorted by name, so the lists compare in a
        /// fixed order.
        /// </summary>
        static List<string> Inviate(string cartella)
        {
            var inviate = new List<string>();
            using (var connessione = Apri(cartella))
            using (var comando = new SqliteCommand("SELECT nome, mese, anno FROM elenco WHERE inviata = 1 ORDER BY nome", connessione))
            using (var lettore = comando.ExecuteReader())
                while (lettore.Read())
                    inviate.Add(lettore["nome"] + " " + lettore["mese"] + "/" + lettore["anno"]);
            return inviate;
        }

        [Fact]
        public void SegnaInviateLeFattureDelloZipNelMeseENellAnno()
        {
            string cartella = Prepara();
            string uscita = Programma.Avvia(cartella, "SegnaFattureInviate.exe", "fatture.zip", "1", "2026-03-01");
            // The output begins with the completion text, then the type argument between > and <.
            Assert.StartsWith("Elenco completato.>1<", uscita);
            Assert.Equal(new[] { "IT01234567890_00001.xml 3/2026", "IT01234567890_00002.xml 3/2026" }, Inviate(cartella));
        }

        [Fact]
        public void UnTipoDiversoDa1LeSegnaNonInviate()
        {
            string cartella = Prepara();
            Programma.Avvia(cartella, "SegnaFattureInviate.exe", "fatture.zip", "1", "2026-03-01");
            // The second run, with type 0, clears the flags the first run set.
            Assert.StartsWith("Elenco completato.>0<", Programma.Avvia(cartella, "SegnaFattureInviate.exe", "fatture.zip", "0", "2026-03-01"));
            Assert.Empty(Inviate(cartella));
        }

        [Theory]
        [InlineData()]
        [InlineData("manca.zip", "1", "2026-03-01")]
        public void SenzaArgomentiOSenzaArchivioFinisceSenzaScrivere(params string[] argomenti)
        {
            string cartella = Prepara();
            // With no arguments, and with a missing zip, the program prints nothing and leaves
            // every row not sent.
            Assert.Equal("", Programma.Avvia(cartella, "SegnaFattureInviate.exe", argomenti));
            Assert.Empty(Inviate(cartella));
        }
    }
}
