/*
 * Drives Aktarim's public methods against the program's database and checks the rows they leave,
 * read back through Veritabani. xUnit builds a new instance for each test, so the constructor runs
 * each time and every test starts from empty stock, barcode, price and order tables. The tests
 * call Aktarim in the order an import would: stock card, barcode, price, then order line. The last
 * test renames a table so that every query on it fails, and expects false, empty or fallback
 * results in place of exceptions.
 */
using System;
using System.Data;
using Xunit;

namespace MikroExcelAktarim.Tests
{
    public class AktarimTest
    {
        readonly Aktarim aktarim = new Aktarim();

        public AktarimTest() => Veritabani.Bosalt();

        [Fact]
        public void StokKartiAcKartiBarkoduylaAcarVarOlaniReddeder()
        {
            // 45 + 9 = 54 characters, so the stored name shows that only the first 50 are kept.
            string ad = new string('A', 45) + "BCDEFGHIJ";

            Assert.True(aktarim.StokKartiAc("M1", ad, "ADET", 0, "8690000000001", 3, 3));
            // The stock code is the same but the name and barcode differ, and a second card for M1
            // is refused.
            Assert.False(aktarim.StokKartiAc("M1", "Başka", "ADET", 0, "8690000000002", 3, 3));

            DataRow kart = Veritabani.TekSatir("SELECT * FROM STOKLAR");
            Assert.Equal(ad.Substring(0, 50), kart["sto_isim"]);
            Assert.Equal("ADET", kart["sto_birim1_ad"]);
            // The last two arguments of StokKartiAc, both 3 here, land in sto_toptan_vergi and
            // sto_perakende_vergi.
            Assert.Equal(3, Convert.ToInt32(kart["sto_toptan_vergi"]));
            Assert.Equal(3, Convert.ToInt32(kart["sto_perakende_vergi"]));
            DataRow barkod = Veritabani.TekSatir("SELECT * FROM BARKOD_TANIMLARI");
            Assert.Equal("8690000000001", barkod["bar_kodu"]);
            Assert.Equal("M1", barkod["bar_stokkodu"]);
            Assert.True(aktarim.StokKartiVarmi("M1"));
            Assert.True(aktarim.BarkodKartiVarmi("8690000000001"));
        }

        [Fact]
        public void BarkodTipiUzunluktanGelir()
        {
            Assert.True(aktarim.barkodKaydet("8690000000001", "M1", "", "0"));
            Assert.True(aktarim.barkodKaydet("86900001", "M1", "", "0"));
            Assert.True(aktarim.barkodKaydet("ABC-42", "M1", "", "0"));

            // The type follows the code's length and content: the 13-digit code is stored with 0,
            // the 8-digit one with 1, and the code with letters and a dash with 5.
            Assert.Equal("8690000000001 0\n86900001 1\nABC-42 5",
                Veritabani.Metin("SELECT bar_kodu, bar_barkodtipi FROM BARKOD_TANIMLARI ORDER BY bar_kodu"));
        }

        [Fact]
        public void FiyatKaydedilirBulunurGuncellenir()
        {
            Assert.False(aktarim.FiyatVarmi("M1", "0", "1"));
            Assert.True(aktarim.FiyatKaydet("M1", "1", "0", 12.5));
            Assert.True(aktarim.FiyatVarmi("M1", "0", "1"));
            // The middle argument does not narrow the lookup: a price saved with "0" is still
            // found with "3", while a different third argument ("2") misses it.
            Assert.True(aktarim.FiyatVarmi("M1", "3", "1"));
            Assert.False(aktarim.FiyatVarmi("M1", "0", "2"));

            Assert.True(aktarim.FiyatGuncelle("M1", "1", 15.75));

            DataRow fiyat = Veritabani.TekSatir("SELECT * FROM STOK_SATIS_FIYAT_LISTELERI");
            Assert.Equal(15.75, fiyat["sfiyat_fiyati"]);
            // After the update the table still has one row, because TekSatir asserts it, and that
            // row keeps the list number given when it was saved.
            Assert.Equal(1, Convert.ToInt32(fiyat["sfiyat_listesirano"]));
        }

        [Fact]
        public void SiparisSatirlariSiraylaNumaralanirVergiStoktanGelir()
        {
            aktarim.StokKartiAc("M1", "Model", "ADET", 0, "8690000000001", 3, 3);

            string[] ilk = aktarim.SiparisKaydet("S", 7, "S01", new DateTime(2024, 3, 5, 14, 30, 0), "M1", 4, 12.5, 2, "", 0, 0);
            // This uses the same series and order number, so it becomes the next line. M2 has no
            // stock card, and the line is still numbered.
            string[] ikinci = aktarim.SiparisKaydet("S", 7, "S01", new DateTime(2024, 3, 5), "M2", 1, 10, 2, "", 0, 0);

            Assert.Equal("0", ilk[1]);
            Assert.Equal("1", ikinci[1]);
            DataRow satir = Veritabani.TekSatir("SELECT * FROM SIPARISLER WHERE sip_satirno = 0");
            Assert.Equal(Guid.Parse(ilk[0]), satir["sip_Guid"]);
            // 4 × 12.5 = 50 for the amount. The tax pointer 3 comes from the M1 card opened above,
            // not from an argument, and the 14:30 time is dropped from sip_tarih.
            Assert.Equal(50.0, satir["sip_tutar"]);
            Assert.Equal(9.0, satir["sip_vergi"]);
            Assert.Equal(3, Convert.ToInt32(satir["sip_vergi_pntr"]));
            Assert.Equal(new DateTime(2024, 3, 5), satir["sip_tarih"]);
            Assert.Equal("Excel", satir["sip_aciklama2"]);
        }

        [Fact]
        public void SiparisSatiriBulunurMiktariArtirilir()
        {
            string[] satir = aktarim.SiparisKaydet("S", 7, "S01", DateTime.Today, "M1", 5, 1, 1, "", 0, 0);

            string bulunan = aktarim.siparisSatiriVarmi("S", "7", "M1");
            Assert.Equal(Guid.Parse(satir[0]), Guid.Parse(bulunan));
            // Another order number ("8") yields an empty string, not null.
            Assert.Equal("", aktarim.siparisSatiriVarmi("S", "8", "M1"));

            Assert.True(aktarim.SQLCalistir("UPDATE SIPARISLER Set sip_miktar=(sip_miktar+3)  Where sip_Guid=N'" + satir[0] + "'"));

            // 5 ordered plus the 3 added gives 8.
            Assert.Equal(8.0, Veritabani.Tablo("SELECT sip_miktar FROM SIPARISLER").Rows[0]["sip_miktar"]);
        }

        [Fact]
        public void VeritabaniHatasiBulunamadiOlarakDoner()
        {
            aktarim.StokKartiAc("M1", "Model", "ADET", 0, "8690000000001", 3, 3);
            // Renaming STOKLAR makes every statement on it fail. The finally block renames it back
            // so that later tests, which share the database, find the table.
            Veritabani.Calistir("ALTER TABLE STOKLAR RENAME TO STOKLAR_YOK");
            try
            {
                Assert.False(aktarim.StokKartiVarmi("M1"));
                Assert.False(aktarim.StokKartiAc("M2", "Model", "ADET", 0, "8690000000002", 3, 3));
                Assert.False(aktarim.SQLCalistir("DELETE FROM STOKLAR"));
                // A failed tax lookup falls back to 3.
                Assert.Equal(3, aktarim.stokVergiPntr("M1"));
            }
            finally
            {
                Veritabani.Calistir("ALTER TABLE STOKLAR_YOK RENAME TO STOKLAR");
            }
        }
    }
}
