using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MikroExcelAktarim.Tests
{
    public class BaslangicTest
    {
        [Fact]
        public void ProgramGibiBaslarAktarKapaliKalir()
        {
            ApplicationConfiguration.Initialize();
            using (var form = new Form1())
            {
                form.Show();
                var aktar = (Button)typeof(Form1).GetField("btnAktarimBaslat", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.False(aktar.Enabled);
                Assert.Equal("Aktar", aktar.Text);
            }
        }
    }
}
