/*
 * Starts Form1 as the program would and checks its first state: the title, Aktar disabled before
 * any file is loaded, Seç enabled, and both buttons painting a visible caption. The caption check
 * renders each button to a bitmap and counts the dark pixels inside its border.
 */
using System.Drawing;
using System.Linq;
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
                // The buttons are private designer fields, so they are read by reflection.
                Button Dugme(string ad) => (Button)typeof(Form1).GetField(ad, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

                Assert.Equal("Excelden aktarım..... 08.09.2024", form.Text);
                Assert.False(Dugme("btnAktarimBaslat").Enabled);
                Assert.True(Dugme("btnDosyaSec").Enabled);
                Assert.True(KoyuNokta(Dugme("btnDosyaSec")) > 0, "Seç draws no caption");
                Assert.True(KoyuNokta(Dugme("btnAktarimBaslat")) > 0, "Aktar draws no caption");
            }
        }

        /// <summary>Dark points inside the button's border: its caption, where it is drawn.</summary>
        static int KoyuNokta(Button dugme)
        {
            using (var resim = new Bitmap(dugme.Width, dugme.Height))
            {
                dugme.DrawToBitmap(resim, new Rectangle(Point.Empty, dugme.Size));
                // Skipping 3 pixels on each side leaves out the border. A 75×23 button therefore
                // scans 69 × 17 = 1173 pixels, and each pixel with brightness under 0.7 counts as
                // caption.
                return Enumerable.Range(3, dugme.Width - 6).SelectMany(x => Enumerable.Range(3, dugme.Height - 6).Select(y => resim.GetPixel(x, y)))
                    .Count(renk => renk.GetBrightness() < 0.7f);
            }
        }
    }
}
