/*
 * Runs Form1's workbook loading and import on a shown form, reaching its private controls and its
 * private ExcelDoldur method by reflection. Sec fills the file box and calls ExcelDoldur directly,
 * while a timer closes any message box so that the call can return. The import test seeds the
 * database through Aktarim, loads a workbook, clicks Aktar and reads the written rows back through
 * Veritabani.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MikroExcelAktarim.Tests
{
    public class Form1Test : IDisposable
    {
        readonly Form1 form = new Form1();

        public Form1Test()
        {
            ApplicationConfiguration.Initialize();
            form.Show();
        }

        public void Dispose() => form.Dispose();

        T Alan<T>(string ad) => (T)typeof(Form1).GetField(ad, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        DataGridView Tablo => Alan<DataGridView>("dataGridView1");

        bool AktarAcik => Alan<Button>("btnAktarimBaslat").Enabled;

        bool SecAcik => Alan<Button>("btnDosyaSec").Enabled;

        /// <summary>Does what Seç does once a file is picked; a message box it shows is answered.</summary>
        void Sec(string dosya)
        {
            Alan<TextBox>("txtDosyaAdi").Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "veri", dosya);
            // ExcelDoldur runs on this thread, so a message box it shows holds it in a modal loop.
            // That loop still dispatches this Windows Forms timer's ticks, and each tick closes
            // every open form except the test form.
            using (var yanitla = new Timer { Interval = 200 })
            {
                yanitla.Tick += (s, e) =>
                {
                    foreach (Form acik in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                        acik.Close();
                };
                yanitla.Start();
                // Invoke blocks until ExcelDoldur returns, and any exception it throws comes out
                // wrapped in TargetInvocationException.
                typeof(Form1).GetMethod("ExcelDoldur", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            }
        }

        [Fact]
        public void SayfaTabloyaBirKezYuklenirAktarAcilir()
        {
            Sec("siparis.xlsx");

            Assert.Equal(5, Tablo.Rows.Count);
            Assert.Equal("IrsKod", Tablo.Columns[0].Name);
            // Index 17 is the 18th column, and the sheet's header row gives the column names.
            Assert.Equal("IlkTaksitliFiyat", Tablo.Columns[17].Name);
            Assert.Equal("M-100", Tablo.Rows[1].Cells["UrunKod"].Value);
            Assert.Equal(new DateTime(2024, 3, 5), Tablo.Rows[1].Cells["Tarih"].Value);
            // Cells keep the type the sheet gives them: a date arrives as DateTime and a number as
            // double, so the value is 2.0, not 2.
            Assert.Equal(2.0, Tablo.Rows[1].Cells["Miktar"].Value);
            Assert.True(AktarAcik);
        }

        [Fact]
        public void IkinciDosyaIlkininSatirlarininYerineGecer()
        {
            Sec("siparis.xlsx");
            Sec("ikinci.xls");

            // Only the second workbook's single row remains, and the first file's five rows are
            // gone.
            Assert.Equal(1, Tablo.Rows.Count);
            Assert.Equal("M-200", Tablo.Rows[0].Cells["UrunKod"].Value);
            Assert.True(AktarAcik);
        }

        [Fact]
        public void Sayfa1OlmayanDosyaAktariKapatir()
        {
            Sec("siparis.xlsx");
            // The second workbook lacks the sheet that the load reads. The test expects Aktar to
            // be disabled again, even though the first load enabled it.
            Sec("sayfasiz.xlsx");

            Assert.False(AktarAcik);
        }

        [Fact]
        public void AktarStokKartiBarkodFiyatVeSiparisSatirlariniYazar()
        {
            Veritabani.Bosalt();
            var aktarim = new Aktarim();
            // M-200 already has a card, barcode 86900031 and prices 1 and 2, so the import must
            // update it rather than add to it. Below, its barcode stays and its prices become 20
            // and 22.75.
            aktarim.StokKartiAc("M-200", "Pantolon", "ADET", 0, "86900031", 3, 3);
            aktarim.FiyatKaydet("M-200", "1", "0", 1);
            aktarim.FiyatKaydet("M-200", "2", "0", 2);
            Sec("siparis.xlsx");
            Label mesaj = Alan<Label>("lblMesaj");
            var satirdaButonlarAcik = new List<bool>();
            // Each time the status text ends with "Aktarılıyor...", this records whether either
            // button is enabled at that moment.
            mesaj.TextChanged += (s, e) => { if (mesaj.Text.EndsWith("Aktarılıyor...")) satirdaButonlarAcik.Add(AktarAcik || SecAcik); };

            Alan<Button>("btnAktarimBaslat").PerformClick();

            // The first data row is written, the row with no order code is skipped, and
            // neither button can be clicked while a row is written.
            Assert.Equal(new[] { false, false, false, false }, satirdaButonlarAcik);
            Assert.True(AktarAcik && SecAcik);
            Assert.Equal("M-050 Ceket\nM-100 Gömlek\nM-200 Pantolon", Veritabani.Metin("SELECT sto_kod, sto_isim FROM STOKLAR ORDER BY sto_kod"));
            // Rows are sorted by stock code descending, then by barcode. M-050 and M-100 come from
            // the sheet, and M-100 has two barcodes.
            Assert.Equal("86900031 M-200\n8690000000017 M-100\n8690000000024 M-100\n8690000000000 M-050",
                Veritabani.Metin("SELECT bar_kodu, bar_stokkodu FROM BARKOD_TANIMLARI ORDER BY bar_stokkodu DESC, bar_kodu"));
            Assert.Equal("M-050 1 1\nM-050 2 1\nM-100 1 12.5\nM-100 2 14\nM-200 1 20\nM-200 2 22.75",
                Veritabani.Metin("SELECT sfiyat_stokkod, sfiyat_listesirano, sfiyat_fiyati FROM STOK_SATIS_FIYAT_LISTELERI ORDER BY 1, 2"));
            // The invariant culture writes dates month first, so 03/04/2024 is 4 March.
            Assert.Equal("99 M-050 9 1 03/04/2024 00:00:00\n100 M-100 5 4 03/05/2024 00:00:00\n101 M-200 1 1 03/06/2024 00:00:00",
                Veritabani.Metin("SELECT sip_evrakno_sira, sip_stok_kod, sip_miktar, sip_depono, sip_tarih FROM SIPARISLER ORDER BY 1"));
            // Once every row is written, the status label shows the completion message.
            Assert.Equal("Sipariş Aktarımı tamamlanmıştır.", mesaj.Text);
        }
    }
}
