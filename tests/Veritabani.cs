using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Data;
using Microsoft.Data.SqlClient;
using Xunit;

// The tests share the program's database, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MikroExcelAktarim.Tests
{
    /// <summary>Reads and empties the program's database through the connection string it uses.</summary>
    static class Veritabani
    {
        static string Baglanti => ConfigurationManager.ConnectionStrings["MikroDB"].ConnectionString;

        public static DataTable Tablo(string sorgu)
        {
            using (var con = new SqlConnection(Baglanti))
            {
                var ds = new DataSet();
                new SqlDataAdapter(sorgu, con).Fill(ds, "T");
                return ds.Tables["T"];
            }
        }

        public static DataRow TekSatir(string sorgu)
        {
            DataTable tablo = Tablo(sorgu);
            Assert.Equal(1, tablo.Rows.Count);
            return tablo.Rows[0];
        }

        /// <summary>The rows, a line each, their values in the invariant culture.</summary>
        public static string Metin(string sorgu) =>
            string.Join("\n", Tablo(sorgu).Rows.Cast<DataRow>().Select(r =>
                string.Join(" ", r.ItemArray.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)))));

        /// <summary>Runs the statement through the program's own SQLCalistir, which must succeed.</summary>
        public static void Calistir(string sql) => Assert.True(new Aktarim().SQLCalistir(sql), sql);

        public static void Bosalt()
        {
            foreach (string tablo in new[] { "STOKLAR", "BARKOD_TANIMLARI", "STOK_SATIS_FIYAT_LISTELERI", "SIPARISLER" })
                Calistir("DELETE FROM " + tablo);
        }
    }
}
