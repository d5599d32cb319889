/*
 * Reads the file named by the first command-line argument, decodes it as a CMS/PKCS#7 signed
 * message and reads its embedded content as UTF-8 text. Text before the first "<" is dropped, and
 * the rest is written to a fixed temp folder under the input's bare file name minus its last four
 * characters. Any exception is shown in a message box instead of propagating.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;
namespace TogliFirma
{
	[StandardModule]
	internal sealed class Module1
	{
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		[STAThread]
		public static void Main()
		{
			ProjectData.ClearProjectError();
			try
			{
				//https://docs.microsoft.com/en-us/dotnet/api/system.security.cryptography.pkcs.signedcms?view=netframework-4.5.2
				//algoritmo semplificato per estrarre la parte del file principale senza la firma digitale
				//quindi ipotizza che il primo carattere di "<" sia il primo carattere dell'xml
				string NomeFile = My.MyProject.Application.CommandLineArgs[0];
				var fileBytes = My.MyProject.Computer.FileSystem.ReadAllBytes(NomeFile);
				var cms = new System.Security.Cryptography.Pkcs.SignedCms();
				// Decode parses the signed envelope; ContentInfo.Content then holds the embedded
				// payload bytes without the signature data.
				cms.Decode(fileBytes); // cms is of type SignedCms
				byte[] documentBytes = cms.ContentInfo.Content;
				//cerchiamo la posizione del primo "<"
				string Contenuto = System.Text.Encoding.UTF8.GetString(documentBytes);
				string Documento = "";
				int k;
				// Strings positions are 1-based; if no "<" is found, k ends at Len+1 and Mid
				// returns an empty string, so an empty file is written.
				for (k = 1; k <= Strings.Len(Contenuto); k++)
				{
					if (Operators.CompareString(Strings.Mid(Contenuto, k, 1), "<", false) == 0)
						break;
				}

				Documento = Strings.Mid(Contenuto, k);

				//----------------------scriviamo in folder temporaneo----------------
				string nomeXml;
				nomeXml = NomeFileSenzaPath(NomeFile);
				//occorre togliere il .p7m
				nomeXml = Strings.Left(nomeXml, Strings.Len(nomeXml) - 4);
				// Dir returns an empty string when the folder is absent, so it is created before
				// the writer opens a file inside it.
				if (Operators.CompareString(FileSystem.Dir("C:\\ZenneMex\\temp", FileAttribute.Directory), "", false) == 0)
					FileSystem.MkDir("C:\\ZenneMex\\temp");
				var FileScrittura = new System.IO.StreamWriter("C:\\ZenneMex\\temp\\" + nomeXml);
				FileScrittura.Write(Documento);
				FileScrittura.Close();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Interaction.MsgBox(Information.Err().Description, MsgBoxStyle.OkOnly);
				ProjectData.ClearProjectError();
			}
		}

		private static string NomeFileSenzaPath(string NomeFileEPath = "")
		{
			string NomeFileSenzaPerv = "";
			int K;
			// Scans from the end, collecting characters in reverse until the first backslash; e.g.
			// "C:\a\f.p7m" collects "m7p.f".
			for (K = Strings.Len(NomeFileEPath); K >= 1; K -= 1)
			{
				if (Operators.CompareString(Strings.Mid(NomeFileEPath, K, 1), @"\", false) != 0)
				{
					if (Operators.CompareString(Strings.Mid(NomeFileEPath, K, 1), @"\", false) != 0)
						NomeFileSenzaPerv += Strings.Mid(NomeFileEPath, K, 1);
				}
				else
				{
					break;
				}
			}

			string NomeFileSenzaPervOrd = "";
			// Reverses the collected characters back into their original order; with no backslash
			// the whole input comes back unchanged.
			for (K = Strings.Len(NomeFileSenzaPerv); K >= 1; K -= 1)
				NomeFileSenzaPervOrd += Strings.Mid(NomeFileSenzaPerv, K, 1);
			NomeFileSenzaPerv = NomeFileSenzaPervOrd;
			return NomeFileSenzaPerv;
		}
	}
}
