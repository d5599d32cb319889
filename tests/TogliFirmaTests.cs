using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Tests
{
    public class TogliFirmaTests
    {
        static string Estrai(string p7m)
        {
            string cartella = Programma.NuovaCartella();
            File.Copy(Programma.Qui(p7m), Path.Combine(cartella, p7m));
            Programma.Avvia(cartella, "TogliFirma.exe", p7m);
            // The output's name is the temp folder that the code names, then the name without .p7m.
            string xml = p7m.Substring(0, p7m.Length - 4);
            return Encoding.UTF8.GetString(File.ReadAllBytes(Directory.GetFiles(cartella).Single(f => f.EndsWith("\\" + xml))));
        }

        [Fact]
        public void ScriveLXmlSenzaFirma()
        {
            Assert.Equal("<?xml version=\"1.0\" encoding=\"UTF-8\"?><FatturaElettronica versione=\"FPR12\"><Descrizione>Caffè, città</Descrizione></FatturaElettronica>", Estrai("IT01234567890_00001.xml.p7m"));
        }

        [Theory]
        [InlineData("IT01234567890_00002.xml.p7m", "<FatturaElettronica/>")] // a BOM before the first "<"
        [InlineData("IT01234567890_00003.xml.p7m", "")] // no "<" at all
        public void TogliQuelloCheStaPrimaDelPrimoMinore(string p7m, string atteso)
        {
            Assert.Equal(atteso, Estrai(p7m));
        }
    }
}
