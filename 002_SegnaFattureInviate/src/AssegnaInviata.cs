using System;

namespace SegnaFattureInviate
{
    static partial class Module1
    {
        /// <summary>
        /// Marks the invoice file as sent, or not sent, for the month and year of MeseAnno in the
        /// elenco table of the Access database.
        /// </summary>
        public static void AssegnaInviata(string NomeFile, bool Inviata, DateTime MeseAnno)
        {
            using (System.Data.OleDb.OleDbConnection connection = new System.Data.OleDb.OleDbConnection(connectionString))
            {
                connection.Open();

                // OLE DB binds ? placeholders by position, so parameters must be added in the order
                // they appear. Their names are ignored.
                string query = "UPDATE elenco SET inviata = ? WHERE nome = ? AND mese = ? AND anno = ?";

                using (System.Data.OleDb.OleDbCommand command = new System.Data.OleDb.OleDbCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@inviata", Inviata);
                    command.Parameters.AddWithValue("@nome", NomeFile);
                    command.Parameters.AddWithValue("@mese", MeseAnno.Month);
                    command.Parameters.AddWithValue("@anno", MeseAnno.Year);
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
