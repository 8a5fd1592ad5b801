/*
 * Writes imported data into a SQL Server database: stock cards, their barcodes, sales price list
 * entries and order lines, plus the lookups these writes need. Every method opens its own
 * SqlConnection from the configured connection string, so calls share no state and no transaction
 * spans several calls. StokKartiAc checks for an existing card and barcode before inserting;
 * FiyatKaydet, barkodKaydet and SiparisKaydet insert without checking, while FiyatVarmi,
 * BarkodKartiVarmi and siparisSatiriVarmi report whether a matching row already exists.
 * SiparisKaydet numbers the new line after the document's highest existing line, gets the item's
 * tax pointer and percentage from stokVergiPntr and kdvOraniOku, and inserts through a
 * DataAdapter. Most methods report failure by returning false, an empty string, zero or a fallback
 * value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Microsoft.Data.SqlClient;

namespace MikroExcelAktarim
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls. Each method builds and
    /// disposes its own connection, which means a single SiparisKaydet call opens three connections
    /// in turn: its own, then one inside stokVergiPntr and one inside kdvOraniOku, while its own is
    /// still open.
    /// </summary>
    public class Aktarim
    {
        #region SQL Siparis Satır Kaydet Metodu
        /// <summary>
        /// Nothing to set up, because the class keeps no state between calls.
        /// </summary>
        public Aktarim()
        {

        }

        /// <summary>
        /// Every method calls this inside its using header, outside its try block. A missing
        /// configuration entry makes ConnectionStrings return null, so the NullReferenceException
        /// reaches the caller instead of being turned into a false or empty result.
        /// </summary>
        private String connectionStringOku()
        {
            // The value is read again on every call and never cached, so a change to the
            // configuration already loaded by the process is seen by each new call.
            string cString= System.Configuration.ConfigurationManager.ConnectionStrings["MikroDB"].ConnectionString;

            return cString;
        }

        /// <summary>
        /// Returns the sip_Guid of a line that matches the document series, document number and
        /// stock code, or an empty string when none matches. The empty string also comes back when
        /// the connection or query fails, because the catch discards the error.
        /// </summary>
        public string siparisSatiriVarmi(string sip_evrakno_seri, string sip_evrakno_sira, string stokKodu)
        {
            string siparisUid = "";
            // Only lines with sip_tip 0 and sip_cins 0 match here, whatever type and kind
            // SiparisKaydet was given. A line saved with other values is not found by this check.
            // NOLOCK lets the read see rows from transactions that have not committed yet.
            string sorgu = "SELECT * FROM SIPARISLER  WITH (NOLOCK) WHERE sip_stok_kod=@stokKodu AND sip_evrakno_seri=@sip_evrakno_seri and sip_evrakno_sira=@sip_evrakno_sira and sip_tip=0 and sip_cins=0";
            using (SqlConnection con = new SqlConnection(connectionStringOku()))
            {
                try
                {
                    con.Open();
                    SqlCommand cmd = new SqlCommand(sorgu, con);
                    cmd.CommandTimeout = 7200;
                    // Null arguments become empty strings, so a null stock code searches for an
                    // empty code instead of failing on a null parameter value.
                    cmd.Parameters.AddWithValue("@stokKodu", stokKodu ?? "");
                    cmd.Parameters.AddWithValue("@sip_evrakno_seri", sip_evrakno_seri ?? "");
                    cmd.Parameters.AddWithValue("@sip_evrakno_sira", sip_evrakno_sira ?? "");
                    SqlDataReader dr = cmd.ExecuteReader();
                    // Only the first row is read. If several lines of one document share the stock
                    // code, one of their Guids is returned, and which one is not defined because
                    // the query has no ORDER BY.
                    if (dr.Read())
                    {
                        siparisUid = dr["sip_Guid"].ToString();
                    }
                    dr.Close();
                    con.Close();
                }

                catch
                {
                    // Every exception ends here, including failure to open the connection, so the
                    // caller cannot tell an error from "no such line".
                    con.Close();
                }
            }
            // Empty string means either not found or failed. Otherwise the Guid is in the text
            // form of the stored value.
            return siparisUid;
        }
        /// <summary>
        /// SQL veritabanına girilen bilgiler ile Sipariş satırı ekleyen metodumuzdur
        /// </summary>
        public string[] SiparisKaydet(string evrakSeri, int EvrakSiraNo, string musteriKodu, DateTime evrakTarihi, string stokKodu, double miktar, double birimFiyat, int depoNo, string stokSorumlulukMerkezi, int tipi, int cinsi)
        {
            // Result slots are Guid and line number. The array stays {"0","0"} only if an
            // exception other than SqlException is not thrown and the code never reaches the
            // success or failure assignment; success sets {Guid, line number} and a SqlException
            // sets {"-1","-1"}.
            String[] sonuc = { "0", "0" };
            // Stays -1 only if the MAX query returns no row. An aggregate without GROUP BY always
            // returns one row, so in practice this is replaced before the insert.
            int satirNoTutucu = -1;
            using (SqlConnection con = new SqlConnection(connectionStringOku()))
            {
                try
                {
                    con.Open();
                    String sorgu;

                    // Finds the highest line number already used in this document for the same
                    // type and kind. The series is a parameter; the number, type and kind are
                    // integers written into the text. The new line gets the next number, so this
                    // read has to come before the insert.
                    sorgu = "SELECT MAX(sip_satirno) as sip_satirno FROM SIPARISLER WITH (NOLOCK) WHERE sip_evrakno_seri=@evrakSeri and sip_evrakno_sira=" + EvrakSiraNo.ToString() + " and sip_tip=" + tipi.ToString() + " and sip_cins=" + cinsi.ToString() + "";

                    SqlCommand cmd = new SqlCommand(sorgu, con);
                    cmd.CommandTimeout = 7200;
                    cmd.Parameters.AddWithValue("@evrakSeri", evrakSeri ?? "");
                    SqlDataReader dr = cmd.ExecuteReader();

                    if (dr.Read())
                    {
                        String satirNoTut = dr["sip_satirno"].ToString();

                        if (satirNoTut == "")
                            satirNoTutucu = 0;
                        else
                        {
                            // The value is parsed again from the reader, not from satirNoTut. A
                            // non-integer text would throw a FormatException, which the
                            // SqlException catch below does not handle, so it leaves the method.
                            satirNoTutucu = int.Parse(dr["sip_satirno"].ToString());
                            satirNoTutucu++;
                        }
                    }
                    dr.Close();

                    // WHERE 1=2 returns no rows but does return the table's column list. The
                    // adapter needs this SELECT for two reasons: FillSchema gets column types from
                    // it, and SqlCommandBuilder later derives the INSERT statement from it. SET
                    // DATEFORMAT ymd goes to the server in the same batch.
                    SqlDataAdapter da = new SqlDataAdapter("SET DATEFORMAT ymd SELECT * FROM SIPARISLER WITH (NOLOCK)  WHERE 1=2", con);

                    DataSet ds = new DataSet();

                    // FillSchema creates typed columns in the DataTable, so NewRow produces a row
                    // with every column of SIPARISLER. Assigning a name that is not a column
                    // throws an ArgumentException, which the catch below does not handle.
                    da.FillSchema(ds, SchemaType.Source, "SIPARISLER");
                    da.SelectCommand.CommandTimeout = 1800;
                    // The timeout is set before Fill, so it applies to this call. Fill adds no
                    // rows because of WHERE 1=2; the only row that will be inserted is the one
                    // added below.
                    da.Fill(ds, "SIPARISLER");
                    DataTable dt = ds.Tables["SIPARISLER"];

                    // The new row is detached until dt.Rows.Add. Values set on it only reach the
                    // database when da.Update runs.
                    DataRow dr1 = dt.NewRow();

                    // The row's identity is made on the client so it can be returned to the caller
                    // without reading it back after the insert.
                    String sip_Uid = System.Guid.NewGuid().ToString().ToUpper();

                    dr1["sip_Guid"] = sip_Uid;
                    dr1["sip_DBCno"] = 0;
                    dr1["sip_SpecRECno"] = 0;
                    dr1["sip_iptal"] = 0;
                    dr1["sip_fileid"] = 21;
                    dr1["sip_hidden"] = 0;
                    dr1["sip_kilitli"] = 0;
                    dr1["sip_degisti"] = 0;
                    dr1["sip_firmano"] = 0;
                    dr1["sip_subeno"] = 0;
                    dr1["sip_checksum"] = 0;
                    dr1["sip_create_user"] = 1;
                    dr1["sip_create_date"] = DateTime.Now;
                    dr1["sip_lastup_user"] = 1;
                    dr1["sip_lastup_date"] = DateTime.Now;
                    dr1["sip_special1"] = "";
                    dr1["sip_special2"] =  "";
                    dr1["sip_special3"] = "";
                    // The format string keeps the date and drops the time, so a document date
                    // taken with a time still stores midnight. The order date, delivery date and
                    // document date all get the same value.
                    dr1["sip_tarih"] = string.Format("{0:yyyy-MM-dd 00:00:00}", evrakTarihi);
                    dr1["sip_teslim_tarih"] = string.Format("{0:yyyy-MM-dd 00:00:00}", evrakTarihi);
                    dr1["sip_tip"] = tipi;
                    dr1["sip_cins"] = cinsi;
                    dr1["sip_evrakno_seri"] = evrakSeri;
                    dr1["sip_evrakno_sira"] = EvrakSiraNo;
                    dr1["sip_satirno"] = satirNoTutucu;
                    dr1["sip_belgeno"] = "";
                    dr1["sip_belge_tarih"] = string.Format("{0:yyyy-MM-dd 00:00:00}", evrakTarihi);
                    dr1["sip_stok_kod"] = stokKodu;
                    dr1["sip_satici_kod"] = "";
                    dr1["sip_musteri_kod"] = musteriKodu;

                    // The currency type is fixed at 0 here, so the rate is 1 and the amount is
                    // price times quantity.
                    float urunDovizKuru = 1;
                    int urunDovizTipi = 0;

                    dr1["sip_b_fiyat"] = birimFiyat;
                    dr1["sip_miktar"] = miktar;
                    dr1["sip_teslim_miktar"] = 0;

                    double tutar = 0;

                    // This branch always runs with the values above and keeps the rate at 1.
                    if (urunDovizTipi == 0)
                        urunDovizKuru = 1;

                    // Example: quantity 2 and unit price 50 give 100. The rate stays 1, so no
                    // currency conversion takes place.
                    tutar = birimFiyat * miktar * urunDovizKuru;
                    dr1["sip_tutar"] = tutar;
                    dr1["sip_iskonto_1"] = 0;
                    dr1["sip_iskonto_2"] = 0;
                    dr1["sip_iskonto_3"] = 0;
                    dr1["sip_iskonto_4"] = 0;
                    dr1["sip_iskonto_5"] = 0;
                    dr1["sip_iskonto_6"] = 0;
                    dr1["sip_masraf_1"] = 0;
                    dr1["sip_masraf_2"] = 0;
                    dr1["sip_masraf_3"] = 0;
                    dr1["sip_masraf_4"] = 0;
                    // Tax comes from the stock card. stokVergiPntr gets the item's tax pointer (3
                    // if the card has none or the read fails), and kdvOraniOku turns that pointer
                    // into a percentage through its own query. Both open their own connections
                    // while this one stays open.
                    int vergiPntr = stokVergiPntr(stokKodu);
                    // The pointer is passed as text because kdvOraniOku takes a string. A pointer
                    // with no match in that query gives a rate of 0 and therefore a tax of 0.
                    double vergiOrani = kdvOraniOku(vergiPntr.ToString());
                    dr1["sip_vergi_pntr"] = vergiPntr;

                    double sip_vergi = 0;
                    // Tax is computed on price times quantity, separately from the amount above.
                    // Example: 2 × 50 at a rate of 18 gives 100 × 18 / 100 = 18.
                    sip_vergi = ((miktar * birimFiyat * vergiOrani) / 100);
                    dr1["sip_vergi"] = sip_vergi;


                    dr1["sip_masvergi_pntr"] = 0;
                    dr1["sip_masvergi"] = 0;



                    dr1["sip_opno"] = 0;
                    dr1["sip_aciklama"] = "";
                    dr1["sip_depono"] = depoNo;
                    dr1["sip_OnaylayanKulNo"] = 0;
                    dr1["sip_vergisiz_fl"] = 0;
                    dr1["sip_kapat_fl"] = 0;
                    dr1["sip_stok_sormerk"] = stokSorumlulukMerkezi;
                    dr1["sip_cari_sormerk"] = stokSorumlulukMerkezi;
                    dr1["sip_doviz_cinsi"] = 0;
                    dr1["sip_doviz_kuru"] = 1;
                    dr1["sip_alt_doviz_kuru"] = 1;

                    dr1["sip_adresno"] = 1;
                    dr1["sip_teslimturu"] = "";
                    dr1["sip_cagrilabilir_fl"] = 0;
                    // An all-zero Guid is written where there is no linked record. The stal and
                    // teklif links below use the same value.
                    dr1["sip_prosip_uid"] = "00000000-0000-0000-0000-000000000000";
                    dr1["sip_iskonto1"] = 0;
                    dr1["sip_iskonto2"] = 0;
                    dr1["sip_iskonto3"] = 0;
                    dr1["sip_iskonto4"] = 0;
                    dr1["sip_iskonto5"] = 0;
                    dr1["sip_iskonto6"] = 0;
                    dr1["sip_masraf1"] = 0;
                    dr1["sip_masraf2"] = 0;
                    dr1["sip_masraf3"] = 0;
                    dr1["sip_masraf4"] = 0;
                    dr1["sip_isk1"] = 0;
                    dr1["sip_isk2"] = 0;
                    dr1["sip_isk3"] = 0;
                    dr1["sip_isk4"] = 0;
                    dr1["sip_isk5"] = 0;
                    dr1["sip_isk6"] = 0;
                    dr1["sip_mas1"] = 0;
                    dr1["sip_mas2"] = 0;
                    dr1["sip_mas3"] = 0;
                    dr1["sip_mas4"] = 0;
                    // Every line saved through this method carries this marker in its second
                    // description field, so these lines can be told apart from others.
                    dr1["sip_aciklama2"] = "Excel";
                    dr1["sip_Exp_Imp_Kodu"] = "";
                    dr1["sip_kar_orani"] = 0;
                    dr1["sip_durumu"] = 0;
                    dr1["sip_stal_uid"] = "00000000-0000-0000-0000-000000000000";
                    dr1["sip_planlananmiktar"] = 0;
                    dr1["sip_teklif_uid"] = "00000000-0000-0000-0000-000000000000";
                    dr1["sip_parti_kodu"] = "";
                    dr1["sip_lot_no"] = 0;

                    dr1["sip_projekodu"] = "";
                    dr1["sip_paket_kod"] = "";
                    dr1["sip_kapatmanedenkod"] = "";

                    dr1["sip_birim_pntr"] = 1;
                    // A fixed validity date is stored as text in the column.
                    dr1["sip_gecerlilik_tarihi"] = "1899-12-30 00:00:00.000";

                    // Adding the row puts it in the Added state. da.Update sends an INSERT only
                    // for rows in that state.
                    dt.Rows.Add(dr1);

                    // Creating the builder over the adapter is enough: the builder gives da an
                    // INSERT command generated from the SELECT above, and Update uses it. Without
                    // this line, Update would have no insert command for the added row.
                    SqlCommandBuilder custCB = new SqlCommandBuilder(da);

                    // Sends the single added row as one INSERT on the open connection. Between the
                    // MAX read and this insert, another process could take the same line number;
                    // nothing here locks the document.
                    da.Update(ds, "SIPARISLER");

                    con.Close();


                    // Successful results are only written after the insert, so a caller that gets
                    // a real Guid knows the row was sent.
                    sonuc[0] = sip_Uid;
                    sonuc[1] = satirNoTutucu.ToString();
                }
                catch (SqlException ex)
                {
                    // Only database errors reach this branch. Both slots become "-1", and the
                    // message is also shown in a dialog, so this method needs a UI thread that can
                    // show a MessageBox.
                    sonuc[0] = "-1";
                    sonuc[1] = "-1";
                    con.Close();
                    MessageBox.Show(ex.Message);
                }
            }

            // Callers tell the outcome apart by sonuc[0]: a Guid on success and "-1" after a
            // database error.
            return sonuc;
        }


        #endregion
        /// <summary>
        /// Reads the stock card's wholesale tax field and returns it as an integer pointer. The
        /// result is never 0: a missing card, a NULL or non-integer value (both make int.Parse
        /// throw inside the try), or a stored 0 all become 3.
        /// </summary>
        public int stokVergiPntr(string stokKodu)
        {
            int vergiPntr = 0;
            using (SqlConnection con = new SqlConnection(connectionStringOku()))
            {
                try
                {
                    con.Open();
                    // The column is read under the alias kdvOrani, but the value is a pointer into
                    // the tax list, and kdvOraniOku later turns it into a percentage.
                    string sorgu = "SELECT sto_toptan_vergi as kdvOrani FROM STOKLAR  WITH (NOLOCK) WHERE sto_kod=@stokKodu";
                    SqlCommand cmd = new SqlCommand(sorgu, con);
                    cmd.CommandTimeout = 7200;
                    cmd.Parameters.AddWithValue("@stokKodu", stokKodu ?? "");
                    SqlDataReader dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        // Only the first matching card is read. The stored value's text has to
                        // parse as an int, so a value like "1.5" throws, and the catch sets the
                        // pointer to 0.
                        vergiPntr = int.Parse(dr["kdvOrani"].ToString());
                    }
                    dr.Close();
                    con.Close();
                }

                catch
                {
                    // A failed lookup is treated the same as a card with no tax pointer, and the
                    // check below turns both into 3.
                    con.Close();
                    vergiPntr = 0;
                }
            }
            // Any result of 0 becomes 3, so a pointer of 0 can never be returned. A card that
            // stores 0 gets the same result as a missing card.
            if (vergiPntr == 0)
                vergiPntr = 3;
            return vergiPntr;
        }

        /// <summary>
        /// Returns the percentage for a tax pointer, or 0 when no row matches or the query fails.
        /// SiparisKaydet uses the result directly as a percentage in its tax calculation.
        /// </summary>
        public double kdvOraniOku(string vergiPntr)
        {
            double kdvOrani = 0;
            using (SqlConnection con = new SqlConnection(connectionStringOku()))
            {
                try
                {

                    con.Open();

                    // Builds a derived table of pointers 0 to 20 with a name and percentage from
                    // the database functions fn_VergiIsim and fn_VergiYuzde, then keeps the row
                    // whose pointer equals the parameter. UNION drops the rows for 5 and 6 that
                    // appear twice. Example: "3" selects fn_VergiYuzde(3). A pointer above 20
                    // matches nothing and gives 0.
                    string sorgu = @"SELECT TOP 1 * FROM (
	SELECT 0 AS VERGIPNTR,dbo.fn_VergiIsim(0) AS KDVADI,dbo.fn_VergiYuzde(0) AS KDVORANI
	UNION
	SELECT 1 AS VERGIPNTR,dbo.fn_VergiIsim(1) AS KDVADI,dbo.fn_VergiYuzde(1) AS KDVORANI
	UNION
	SELECT 2 AS VERGIPNTR,dbo.fn_VergiIsim(2) AS KDVADI,dbo.fn_VergiYuzde(2) AS KDVORANI
	UNION
	SELECT 3 AS VERGIPNTR,dbo.fn_VergiIsim(3) AS KDVADI,dbo.fn_VergiYuzde(3) AS KDVORANI
    UNION
	SELECT 4 AS VERGIPNTR,dbo.fn_VergiIsim(4) AS KDVADI,dbo.fn_VergiYuzde(4) AS KDVORANI
	UNION
	SELECT 5 AS VERGIPNTR,dbo.fn_VergiIsim(5) AS KDVADI,dbo.fn_VergiYuzde(5) AS KDVORANI
	UNION
	SELECT 6 AS VERGIPNTR,dbo.fn_VergiIsim(6) AS KDVADI,dbo.fn_VergiYuzde(6) AS KDVORANI
    UNION
	SELECT 5 AS VERGIPNTR,dbo.fn_VergiIsim(5) AS KDVADI,dbo.fn_VergiYuzde(5) AS KDVORANI
		UNION
	SELECT 6 AS VERGIPNTR,dbo.fn_VergiIsim(6) AS KDVADI,dbo.fn_VergiYuzde(6) AS KDVORANI
		UNION
	SELECT 7 AS VERGIPNTR,dbo.fn_VergiIsim(7) AS KDVADI,dbo.fn_VergiYuzde(7) AS KDVORANI
		UNION
	SELECT 8 AS VERGIPNTR,dbo.fn_VergiIsim(8) AS KDVADI,dbo.fn_VergiYuzde(8) AS KDVORANI
		UNION
	SELECT 9 AS VERGIPNTR,dbo.fn_VergiIsim(9) AS KDVADI,dbo.fn_VergiYuzde(9) AS KDVORANI
		UNION
	SELECT 10 AS VERGIPNTR,dbo.fn_VergiIsim(10) AS KDVADI,dbo.fn_VergiYuzde(10) AS KDVORANI
UNION
	SELECT 11 AS VERGIPNTR,dbo.fn_VergiIsim(11) AS KDVADI,dbo.fn_VergiYuzde(11) AS KDVORANI
UNION
	SELECT 12 AS VERGIPNTR,dbo.fn_VergiIsim(12) AS KDVADI,dbo.fn_VergiYuzde(12) AS KDVORANI
UNION
	SELECT 13 AS VERGIPNTR,dbo.fn_VergiIsim(13) AS KDVADI,dbo.fn_VergiYuzde(13) AS KDVORANI
UNION
	SELECT 14 AS VERGIPNTR,dbo.fn_VergiIsim(14) AS KDVADI,dbo.fn_VergiYuzde(14) AS KDVORANI
UNION
	SELECT 15 AS VERGIPNTR,dbo.fn_VergiIsim(15) AS KDVADI,dbo.fn_VergiYuzde(15) AS KDVORANI
UNION
	SELECT 16 AS VERGIPNTR,dbo.fn_VergiIsim(16) AS KDVADI,dbo.fn_VergiYuzde(16) AS KDVORANI
UNION
	SELECT 17 AS VERGIPNTR,dbo.fn_VergiIsim(17) AS KDVADI,dbo.fn_VergiYuzde(17) AS KDVORANI
UNION
	SELECT 18 AS VERGIPNTR,dbo.fn_VergiIsim(18) AS KDVADI,dbo.fn_VergiYuzde(18) AS KDVORANI
UNION
	SELECT 19 AS VERGIPNTR,dbo.fn_VergiIsim(19) AS KDVADI,dbo.fn_VergiYuzde(19) AS KDVORANI
UNION
	SELECT 20 AS VERGIPNTR,dbo.fn_VergiIsim(20) AS KDVADI,dbo.fn_VergiYuzde(20) AS KDVORANI

) T1 WHERE T1.VERGIPNTR=@vergiPntr ORDER BY VERGIPNTR ASC";
                    SqlCommand cmd = new SqlCommand(sorgu, con);
                    cmd.CommandTimeout = 7200;
                    // The pointer is sent as a string parameter, and the server converts it for
                    // the comparison with the integer VERGIPNTR column. Text that cannot be
                    // converted makes the query fail, and the catch returns 0.
                    cmd.Parameters.AddWithValue("@vergiPntr", vergiPntr ?? "");
                    SqlDataReader dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        // The percentage is parsed from its text form with double.Parse, which
                        // reads the text in the current culture's number format.
                        kdvOrani = double.Parse(dr["KDVORANI"].ToString());
                    }
                    dr.Close();
                    con.Close();
                }

                catch
                {
                    con.Close();
                }
            }
            // 0 means either a 0% rate or a failed lookup, and the caller cannot tell them apart.
            return kdvOrani;
        }

        #region StokKartiVarmi
        /// <summary>
        /// Girilen stok koduna ait stok kartının var olup olmadığını kontrol eder
        /// </summary>
        public bool StokKartiVarmi(string stokKodu)
        {
            bool sonuc = false;
            // Any row with this exact code counts as existing. The check is a plain read, so a
            // card inserted by another process right after it is not seen by the caller.
            string sorgu = "SELECT * FROM STOKLAR  WITH (NOLOCK) WHERE sto_kod=@stokKodu";
            using (SqlConnection con = new SqlConnection(connectionStringOku()))
            {
                try
                {
                    con.Open();
                    SqlCommand cmd = new SqlCommand(sorgu, con);
                    cmd.CommandTimeout = 7200;
                    cmd.Parameters.AddWithValue("@stokKodu", stokKodu ?? "");
                    SqlDataReader dr = cmd.ExecuteReader();
                    // Reading one row is enough to answer the question, so the rest of the result
                    // is not read.
                    if (dr.Read())
                    {
                        sonuc = true;
                    }
                    dr.Close();
                    con.Close();
                }

                catch
                {
                    con.Close();
                }
            }
            // False covers both a missing card and a failed query or connection, since the catch
            // swallows every exception.
            return sonuc;
        }

        #endregion

        #region StokKartiAc
        /// <summary>
        /// SQL veritabanına girilen bilgiler ile stok kartı oluşturur
        /// </summary>
        public bool StokKartiAc(string stokKodu, string stokAdi, string birim1, int detayTakip, string barkod,double toptanKdv,double perakendeKdv)
        {
            // Assigned on every path below, so the return value is always defined.
            bool sonuc;
            // The card is only inserted if no card with this code exists. Otherwise the method
            // returns false without writing anything, so false means "already exists" as well as
            // "insert failed".
            if (!StokKartiVarmi(stokKodu))
            {
                // INSERT ... SELECT with a column list and one SELECT row of literal defaults. The
                // SELECT values must stay in the same order as the column list, because the
                // aliases in brackets are not used to match columns. Caller values go in through
                // parameters, except detayTakip.
                string sorgu = @"INSERT INTO [dbo].[STOKLAR]
           ([sto_DBCno]           
           ,[sto_SpecRECno]
           ,[sto_iptal]
           ,[sto_fileid]
           ,[sto_hidden]
           ,[sto_kilitli]
           ,[sto_degisti]
           ,[sto_checksum]
           ,[sto_create_user]
           ,[sto_create_date]
           ,[sto_lastup_user]
           ,[sto_lastup_date]
           ,[sto_special1]
           ,[sto_special2]
           ,[sto_special3]
           ,[sto_kod]
           ,[sto_isim]
           ,[sto_kisa_ismi]
           ,[sto_yabanci_isim]
           ,[sto_sat_cari_kod]
           ,[sto_cins]
           ,[sto_doviz_cinsi]
           ,[sto_detay_takip]
           ,[sto_birim1_ad]
           ,[sto_birim1_katsayi]
           ,[sto_birim1_agirlik]
           ,[sto_birim1_en]
           ,[sto_birim1_boy]
           ,[sto_birim1_yukseklik]
           ,[sto_birim1_dara]
           ,[sto_birim2_ad]
           ,[sto_birim2_katsayi]
           ,[sto_birim2_agirlik]
           ,[sto_birim2_en]
           ,[sto_birim2_boy]
           ,[sto_birim2_yukseklik]
           ,[sto_birim2_dara]
           ,[sto_birim3_ad]
           ,[sto_birim3_katsayi]
           ,[sto_birim3_agirlik]
           ,[sto_birim3_en]
           ,[sto_birim3_boy]
           ,[sto_birim3_yukseklik]
           ,[sto_birim3_dara]
           ,[sto_birim4_ad]
           ,[sto_birim4_katsayi]
           ,[sto_birim4_agirlik]
           ,[sto_birim4_en]
           ,[sto_birim4_boy]
           ,[sto_birim4_yukseklik]
           ,[sto_birim4_dara]
           ,[sto_muh_kod]
           ,[sto_muh_Iade_kod]
           ,[sto_muh_sat_muh_kod]
           ,[sto_muh_satIadmuhkod]
           ,[sto_muh_sat_isk_kod]
           ,[sto_muh_aIiskmuhkod]
           ,[sto_muh_satmalmuhkod]
           ,[sto_yurtdisi_satmuhk]
           ,[sto_ilavemasmuhkod]
           ,[sto_yatirimtesmuhkod]
           ,[sto_depsatmuhkod]
           ,[sto_depsatmalmuhkod]
           ,[sto_bagortsatmuhkod]
           ,[sto_bagortsatIadmuhkod]
           ,[sto_bagortsatIskmuhkod]
           ,[sto_satfiyfarkmuhkod]
           ,[sto_yurtdisisatmalmuhkod]
           ,[sto_bagortsatmalmuhkod]
           ,[sto_sifirbedsatmalmuhkod]
           ,[sto_karorani]
           ,[sto_min_stok]
           ,[sto_siparis_stok]
           ,[sto_max_stok]
           ,[sto_ver_sip_birim]
           ,[sto_al_sip_birim]
           ,[sto_siparis_sure]
           ,[sto_perakende_vergi]
           ,[sto_toptan_vergi]
           ,[sto_yer_kod]
           ,[sto_elk_etk_tipi]
           ,[sto_raf_etiketli]
           ,[sto_etiket_bas]
           ,[sto_satis_dursun]
           ,[sto_siparis_dursun]
           ,[sto_malkabul_dursun]
           ,[sto_malkabul_gun1]
           ,[sto_malkabul_gun2]
           ,[sto_malkabul_gun3]
           ,[sto_malkabul_gun4]
           ,[sto_malkabul_gun5]
           ,[sto_malkabul_gun6]
           ,[sto_malkabul_gun7]
           ,[sto_siparis_gun1]
           ,[sto_siparis_gun2]
           ,[sto_siparis_gun3]
           ,[sto_siparis_gun4]
           ,[sto_siparis_gun5]
           ,[sto_siparis_gun6]
           ,[sto_siparis_gun7]
           ,[sto_iskon_yapilamaz]
           ,[sto_tasfiyede]
           ,[sto_alt_grup_no]
           ,[sto_kategori_kodu]
           ,[sto_urun_sorkod]
           ,[sto_altgrup_kod]
           ,[sto_anagrup_kod]
           ,[sto_uretici_kodu]
           ,[sto_sektor_kodu]
           ,[sto_reyon_kodu]
           ,[sto_muhgrup_kodu]
           ,[sto_ambalaj_kodu]
           ,[sto_marka_kodu]
           ,[sto_beden_kodu]
           ,[sto_renk_kodu]
           ,[sto_model_kodu]
           ,[sto_sezon_kodu]
           ,[sto_hammadde_kodu]
           ,[sto_prim_kodu]
           ,[sto_kalkon_kodu]
           ,[sto_paket_kodu]
           ,[sto_pozisyonbayrak_kodu]
           ,[sto_mkod_artik]
           ,[sto_kasa_tarti_fl]
           ,[sto_bedenli_takip]
           ,[sto_renkDetayli]
           ,[sto_miktarondalikli_fl]
           ,[sto_pasif_fl]
           ,[sto_eksiyedusebilir_fl]
           ,[sto_GtipNo]
           ,[sto_puan]
           ,[sto_komisyon_hzmkodu]
           ,[sto_komisyon_orani]
           ,[sto_otvuygulama]
           ,[sto_otvtutar]
           ,[sto_otvliste]
           ,[sto_otvbirimi]
           ,[sto_prim_orani]
           ,[sto_garanti_sure]
           ,[sto_garanti_sure_tipi]
           ,[sto_iplik_Ne_no]
           ,[sto_standartmaliyet]
           ,[sto_kanban_kasa_miktari]
           ,[sto_oivuygulama]
           ,[sto_zraporu_stoku_fl]
           ,[sto_maxiskonto_orani]
           ,[sto_detay_takibinde_depo_kontrolu_fl]
           ,[sto_tamamlayici_kodu]
           ,[sto_oto_barkod_acma_sekli]
           ,[sto_oto_barkod_kod_yapisi]
           ,[sto_KasaIskontoOrani]
           ,[sto_KasaIskontoTutari]
           ,[sto_gelirpayi]
           ,[sto_oivtutar]
           ,[sto_oivturu]
           ,[sto_giderkodu]
           ,[sto_oivvergipntr]
           ,[sto_Tevkifat_turu]
           ,[sto_SKT_fl]
           ,[sto_terazi_SKT]
           ,[sto_RafOmru]
           ,[sto_KasadaTaksitlenebilir_fl]
           ,[sto_ufrsfark_kod]
           ,[sto_iade_ufrsfark_kod]
           ,[sto_yurticisat_ufrsfark_kod]
           ,[sto_satiade_ufrsfark_kod]
           ,[sto_satisk_ufrsfark_kod]
           ,[sto_alisk_ufrsfark_kod]
           ,[sto_satmal_ufrsfark_kod]
           ,[sto_yurtdisisat_ufrsfark_kod]
           ,[sto_ilavemas_ufrsfark_kod]
           ,[sto_yatirimtes_ufrsfark_kod]
           ,[sto_depsat_ufrsfark_kod]
           ,[sto_depsatmal_ufrsfark_kod]
           ,[sto_bagortsat_ufrsfark_kod]
           ,[sto_bagortsatiade_ufrsfark_kod]
           ,[sto_bagortsatisk_ufrsfark_kod]
           ,[sto_satfiyfark_ufrsfark_kod]
           ,[sto_yurtdisisatmal_ufrsfark_kod]
           ,[sto_bagortsatmal_ufrsfark_kod]
           ,[sto_sifirbedsatmal_ufrsfark_kod]
           ,[sto_uretimmaliyet_ufrsfark_kod]
           ,[sto_uretimkapasite_ufrsfark_kod]
           ,[sto_degerdusuklugu_ufrs_kod]
           ,[sto_halrusumyudesi]
           ,[sto_webe_gonderilecek_fl]
           ,[sto_min_stok_belirleme_gun]
           ,[sto_sip_stok_belirleme_gun]
           ,[sto_max_stok_belirleme_gun]
           ,[sto_sev_bel_opr_degerlendime_fl]
           ,[sto_otv_tevkifat_turu])
     SELECT 
            0 [sto_DBCno]           
           ,0 [sto_SpecRECno]
           ,0 [sto_iptal]
           ,13 [sto_fileid]
           ,0 [sto_hidden]
           ,0 [sto_kilitli]
           ,0 [sto_degisti]
           ,0 [sto_checksum]
           ,1 [sto_create_user]
           ,GETDATE() [sto_create_date]
           ,1 [sto_lastup_user]
           ,GETDATE() [sto_lastup_date]
           ,'' [sto_special1]
           ,'' [sto_special2]
           ,'MIROLIA' [sto_special3]
           ,@stokKodu [sto_kod]";
                // The name is cut to its first 50 characters in SQL, so a longer name is stored
                // shortened instead of making the insert fail.
                sorgu += ",LEFT(@stokAdi,50) [sto_isim]";
                // detayTakip is an int written straight into the SQL text, so its value becomes
                // part of the statement rather than a parameter.
                sorgu += $@",'' [sto_kisa_ismi]
           ,'' [sto_yabanci_isim]
           ,'' [sto_sat_cari_kod]
           ,0 [sto_cins]
           ,0 [sto_doviz_cinsi]
           ,{detayTakip.ToString()} [sto_detay_takip]";
                // The first unit's name comes from the caller with a factor of 1. Units 2 to 4 are
                // left empty with a factor of 0.
                sorgu += ",@birim1 [sto_birim1_ad]";
                sorgu += @",1 [sto_birim1_katsayi]
           ,0 [sto_birim1_agirlik]
           ,0 [sto_birim1_en]
           ,0 [sto_birim1_boy]
           ,0 [sto_birim1_yukseklik]
           ,0 [sto_birim1_dara]
           ,'' [sto_birim2_ad]
           ,0 [sto_birim2_katsayi]
           ,0 [sto_birim2_agirlik]
           ,0 [sto_birim2_en]
           ,0 [sto_birim2_boy]
           ,0 [sto_birim2_yukseklik]
           ,0 [sto_birim2_dara]
           ,''[sto_birim3_ad]
           ,0 [sto_birim3_katsayi]
           ,0 [sto_birim3_agirlik]
           ,0 [sto_birim3_en]
           ,0 [sto_birim3_boy]
           ,0 [sto_birim3_yukseklik]
           ,0 [sto_birim3_dara]
           ,'' [sto_birim4_ad]
           ,0 [sto_birim4_katsayi]
           ,0 [sto_birim4_agirlik]
           ,0 [sto_birim4_en]
           ,0 [sto_birim4_boy]
           ,0 [sto_birim4_yukseklik]
           ,0 [sto_birim4_dara]
           ,'' [sto_muh_kod]
           ,'' [sto_muh_Iade_kod]
           ,'' [sto_muh_sat_muh_kod]
           ,'' [sto_muh_satIadmuhkod]
           ,'' [sto_muh_sat_isk_kod]
           ,'' [sto_muh_aIiskmuhkod]
           ,'' [sto_muh_satmalmuhkod]
           ,'' [sto_yurtdisi_satmuhk]
           ,'' [sto_ilavemasmuhkod]
           ,'' [sto_yatirimtesmuhkod]
           ,'' [sto_depsatmuhkod]
           ,'' [sto_depsatmalmuhkod]
           ,'' [sto_bagortsatmuhkod]
           ,'' [sto_bagortsatIadmuhkod]
           ,'' [sto_bagortsatIskmuhkod]
           ,'' [sto_satfiyfarkmuhkod]
           ,'' [sto_yurtdisisatmalmuhkod]
           ,'' [sto_bagortsatmalmuhkod]
           ,'' [sto_sifirbedsatmalmuhkod]
           ,0 [sto_karorani]
           ,0 [sto_min_stok]
           ,0 [sto_siparis_stok]
           ,0 [sto_max_stok]
           ,1 [sto_ver_sip_birim]
           ,1 [sto_al_sip_birim]
           ,0 [sto_siparis_sure]
           ,@perakendeKdv [sto_perakende_vergi]";
                // Retail and wholesale tax are written as the given doubles. stokVergiPntr later
                // reads the wholesale value back as an integer pointer, so a fractional value here
                // makes that lookup fall back to 3.
                sorgu += ",@toptanKdv [sto_toptan_vergi]";
                sorgu += $@",'' [sto_yer_kod]
           ,0 [sto_elk_etk_tipi]
           ,0 [sto_raf_etiketli]
           ,0 [sto_etiket_bas]
           ,0 [sto_satis_dursun]
           ,0 [sto_siparis_dursun]
           ,0 [sto_malkabul_dursun]
           ,0 [sto_malkabul_gun1]
           ,0 [sto_malkabul_gun2]
           ,0 [sto_malkabul_gun3]
           ,0 [sto_malkabul_gun4]
           ,0 [sto_malkabul_gun5]
           ,0 [sto_malkabul_gun6]
           ,0 [sto_malkabul_gun7]
           ,0 [sto_siparis_gun1]
           ,0 [sto_siparis_gun2]
           ,0 [sto_siparis_gun3]
           ,0 [sto_siparis_gun4]
           ,0 [sto_siparis_gun5]
           ,0 [sto_siparis_gun6]
           ,0 [sto_siparis_gun7]
           ,0 [sto_iskon_yapilamaz]
           ,0 [sto_tasfiyede]
           ,0 [sto_alt_grup_no]
           ,'' [sto_kategori_kodu]
           ,'' [sto_urun_sorkod]
           ,'' [sto_altgrup_kod]
           ,'' [sto_anagrup_kod]
           ,''[sto_uretici_kodu]
           ,''[sto_sektor_kodu]
           ,''[sto_reyon_kodu]
           ,''[sto_muhgrup_kodu]
           ,''[sto_ambalaj_kodu]
           ,''[sto_marka_kodu]
           ,''[sto_beden_kodu]
           ,''[sto_renk_kodu]
           ,''[sto_model_kodu]
           ,''[sto_sezon_kodu]
           ,''[sto_hammadde_kodu]
           ,''[sto_prim_kodu]
           ,''[sto_kalkon_kodu]
           ,''[sto_paket_kodu]
           ,''[sto_pozisyonbayrak_kodu]
           ,''[sto_mkod_artik]
           ,0 [sto_kasa_tarti_fl]
           ,0 [sto_bedenli_takip]
           ,0 [sto_renkDetayli]
           ,0 [sto_miktarondalikli_fl]
           ,0 [sto_pasif_fl]
           ,0 [sto_eksiyedusebilir_fl]
           ,'' [sto_GtipNo]
           ,0 [sto_puan]
           ,'' [sto_komisyon_hzmkodu]
           ,0 [sto_komisyon_orani]
           ,0 [sto_otvuygulama]
           ,0 [sto_otvtutar]
           ,0 [sto_otvliste]
           ,0 [sto_otvbirimi]
           ,0 [sto_prim_orani]
           ,0 [sto_garanti_sure]
           ,0 [sto_garanti_sure_tipi]
           ,0 [sto_iplik_Ne_no]
           ,0 [sto_standartmaliyet]
           ,0 [sto_kanban_kasa_miktari]
           ,0 [sto_oivuygulama]
           ,0 [sto_zraporu_stoku_fl]
           ,0 [sto_maxiskonto_orani]
           ,0 [sto_detay_takibinde_depo_kontrolu_fl]
           ,'' [sto_tamamlayici_kodu]
           ,0 [sto_oto_barkod_acma_sekli]
           ,'' [sto_oto_barkod_kod_yapisi]
           ,0 [sto_KasaIskontoOrani]
           ,0 [sto_KasaIskontoTutari]
           ,0 [sto_gelirpayi]
           ,0 [sto_oivtutar]
           ,0 [sto_oivturu]
           ,'' [sto_giderkodu]
           ,0 [sto_oivvergipntr]
           ,0 [sto_Tevkifat_turu]
           ,0 [sto_SKT_fl]
           ,0 [sto_terazi_SKT]
           ,0 [sto_RafOmru]
           ,0 [sto_KasadaTaksitlenebilir_fl]
           ,'' [sto_ufrsfark_kod]
           ,'' [sto_iade_ufrsfark_kod]
           ,'' [sto_yurticisat_ufrsfark_kod]
           ,'' [sto_satiade_ufrsfark_kod]
           ,'' [sto_satisk_ufrsfark_kod]
           ,'' [sto_alisk_ufrsfark_kod]
           ,'' [sto_satmal_ufrsfark_kod]
           ,'' [sto_yurtdisisat_ufrsfark_kod]
           ,'' [sto_ilavemas_ufrsfark_kod]
           ,'' [sto_yatirimtes_ufrsfark_kod]
           ,'' [sto_depsat_ufrsfark_kod]
           ,'' [sto_depsatmal_ufrsfark_kod]
           ,'' [sto_bagortsat_ufrsfark_kod]
           ,'' [sto_bagortsatiade_ufrsfark_kod]
           ,'' [sto_bagortsatisk_ufrsfark_kod]
           ,'' [sto_satfiyfark_ufrsfark_kod]
           ,'' [sto_yurtdisisatmal_ufrsfark_kod]
           ,'' [sto_bagortsatmal_ufrsfark_kod]
           ,'' [sto_sifirbedsatmal_ufrsfark_kod]
           ,'' [sto_uretimmaliyet_ufrsfark_kod]
           ,'' [sto_uretimkapasite_ufrsfark_kod]
           ,'' [sto_degerdusuklugu_ufrs_kod]
           ,0 [sto_halrusumyudesi]
           ,0 [sto_webe_gonderilecek_fl]
           ,0 [sto_min_stok_belirleme_gun]
           ,0 [sto_sip_stok_belirleme_gun]
           ,0 [sto_max_stok_belirleme_gun]
           ,0 [sto_sev_bel_opr_degerlendime_fl]
           ,0 [sto_otv_tevkifat_turu]";
                // Runs through the parameterized overload, so only a SqlException is turned into
                // false. New SqlParameter objects are made on each call, and nulls become empty
                // strings before they reach the parameters.
                sonuc = SQLCalistir(sorgu,
                    new SqlParameter("@stokKodu", stokKodu ?? ""),
                    new SqlParameter("@stokAdi", stokAdi ?? ""),
                    new SqlParameter("@birim1", birim1 ?? ""),
                    new SqlParameter("@perakendeKdv", perakendeKdv),
                    new SqlParameter("@toptanKdv", toptanKdv));

                // The barcode is only handled after the card insert succeeds, so a barcode is
                // never written for a card that was not created.
                if (sonuc)
                {
                    // An existing barcode is left unchanged even if it belongs to another stock
                    // code. The card is still created and the method still returns true.
                    if (!BarkodKartiVarmi(barkod))
                    {
                        // The barcode gets an empty party code and lot "0". barkodKaydet's result
                        // is not checked, so a failed barcode insert does not change what this
                        // method returns.
                        barkodKaydet(barkod, stokKodu, "", "0");
                    }
                }
            }
            else
            {
                // Reached when the card already exists. Nothing is written, not even a missing
                // barcode.
                sonuc = false;
            }

            return sonuc;
        }
        #endregion

        /// <summary>
        /// True if a barcode row with exactly this code exists. Like the other checks, it returns
        /// false on any error, and a null barcode searches for an empty code.
        /// </summary>
        public bool BarkodKartiVarmi(string barkod)
        {
            bool sonuc = false;
            // Only the code column is compared; the stock code the barcode points to does not
            // matter for this check.
            string sorgu = "SELECT * FROM BARKOD_TANIMLARI  WITH (NOLOCK) WHERE bar_kodu=@barkod";
            using (SqlConnection con = new SqlConnection(connectionStringOku()))
            {
                try
                {
                    con.Open();
                    SqlCommand cmd = new SqlCommand(sorgu, con);
                    cmd.CommandTimeout = 7200;
                    cmd.Parameters.AddWithValue("@barkod", barkod ?? "");
                    SqlDataReader dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        sonuc = true;
                    }
                    dr.Close();
                    con.Close();
                }

                catch
                {
                    con.Close();
                }
            }
            return sonuc;
        }
        /// <summary>
        /// Runs any SQL text with no parameters and reports success as true. Only a SqlException
        /// becomes false; anything the caller puts in the text is run as given, so values must
        /// already be part of the statement.
        /// </summary>
        public bool SQLCalistir(string sql)
        {
            bool sonuc;
            using (SqlConnection con = new SqlConnection(connectionStringOku()))
            {
                try
                {
                    con.Open();
                    SqlCommand cmd = new SqlCommand(sql,con);
                    cmd.CommandTimeout = 7200;
                    // The number of affected rows is ignored, so an UPDATE or DELETE that touches
                    // nothing still returns true.
                    cmd.ExecuteNonQuery();
                    con.Close();
                    sonuc = true;
                }

                catch (SqlException)
                {
                    con.Close();
                    sonuc = false;
                }
            }
            return sonuc;
        }

        /// <summary>
        /// Same as the public overload but with parameters attached. StokKartiAc and FiyatGuncelle
        /// use it. The parameter objects are added to this command, so each call needs its own
        /// SqlParameter instances.
        /// </summary>
        private bool SQLCalistir(string sql, params SqlParameter[] parametreler)
        {
            bool sonuc;
            using (SqlConnection con = new SqlConnection(connectionStringOku()))
            {
                try
                {
                    con.Open();
                    SqlCommand cmd = new SqlCommand(sql, con);
                    cmd.CommandTimeout = 7200;
                    // AddRange adds the parameters in the given order. Names must match the
                    // placeholders in the text, since SqlClient binds them by name.
                    cmd.Parameters.AddRange(parametreler);
                    cmd.ExecuteNonQuery();
                    con.Close();
                    sonuc = true;
                }

                catch (SqlException)
                {
                    con.Close();
                    sonuc = false;
                }
            }
            return sonuc;
        }

        /// <summary>
        /// Inserts one barcode row for a stock code and returns true on success. It does not check
        /// for duplicates; StokKartiAc checks BarkodKartiVarmi first. Any exception, including a
        /// null barcode failing on its Length, gives false.
        /// </summary>
        public bool barkodKaydet(string barkod, string stokKodu, string partiKodu, string lotNo)
        {
            bool sonuc = false;
            // SET DATEFORMAT ymd runs in the same batch, so the date parameters, sent as
            // year-month-day text, are read in that order whatever the session's language setting
            // is.
            string sorgu = $@"SET DATEFORMAT ymd INSERT INTO BARKOD_TANIMLARI
           ([bar_DBCno]           
           ,[bar_SpecRECno]
           ,[bar_iptal]
           ,[bar_fileid]
           ,[bar_hidden]
           ,[bar_kilitli]
           ,[bar_degisti]
           ,[bar_checksum]
           ,[bar_create_user]
           ,[bar_create_date]
           ,[bar_lastup_user]
           ,[bar_lastup_date]
           ,[bar_special1]
           ,[bar_special2]
           ,[bar_special3]
           ,[bar_kodu]
           ,[bar_stokkodu]
           ,[bar_partikodu]
           ,[bar_lotno]
           ,[bar_serino_veya_bagkodu]
           ,[bar_barkodtipi]
           ,[bar_icerigi]
           ,[bar_birimpntr]
           ,[bar_master]
           ,[bar_bedenpntr]
           ,[bar_renkpntr]
           ,[bar_baglantitipi]
           ,[bar_har_uid]          
           ,[bar_asortitanimkodu])
     VALUES
           (@bar_DBCno           
           ,@bar_SpecRECno
           ,@bar_iptal
           ,@bar_fileid
           ,@bar_hidden
           ,@bar_kilitli
           ,@bar_degisti
           ,@bar_checksum
           ,@bar_create_user
           ,@bar_create_date
           ,@bar_lastup_user
           ,@bar_lastup_date
           ,@bar_special1
           ,@bar_special2
           ,@bar_special3
           ,@bar_kodu
           ,@bar_stokkodu
           ,@bar_partikodu
           ,@bar_lotno
           ,@bar_serino_veya_bagkodu
           ,@bar_barkodtipi
           ,@bar_icerigi
           ,@bar_birimpntr
           ,@bar_master
           ,@bar_bedenpntr
           ,@bar_renkpntr
           ,@bar_baglantitipi           
           ,@bar_har_uid
           ,@bar_asortitanimkodu)";
            using (SqlConnection con = new SqlConnection(connectionStringOku()))
            {
                try
                {
                    con.Open();
                    int baglantiTipi = 0;
                    int barkodTipi = 0;
                    // The barcode type comes from its length: 13 characters give 0, 8 give 1, any
                    // other length gives 5. Example: "12345678" has 8 characters, so the type is
                    // 1.
                    if (barkod.Length == 13)
                        barkodTipi = 0;
                    else if (barkod.Length == 8)
                        barkodTipi = 1;
                    else
                        barkodTipi = 5;
                    SqlCommand cmd = new SqlCommand(sorgu, con);
                    cmd.CommandTimeout = 7200;
                    cmd.Parameters.AddWithValue("@bar_DBCno", 0);
                    cmd.Parameters.AddWithValue("@bar_SpecRECno", 0);
                    cmd.Parameters.AddWithValue("@bar_iptal", false);
                    cmd.Parameters.AddWithValue("@bar_fileid", 15);
                    cmd.Parameters.AddWithValue("@bar_hidden", 0);
                    cmd.Parameters.AddWithValue("@bar_kilitli", false);
                    cmd.Parameters.AddWithValue("@bar_degisti", false);
                    cmd.Parameters.AddWithValue("@bar_checksum", 0);
                    cmd.Parameters.AddWithValue("@bar_create_user", 1);
                    // Created and last-update times are sent as formatted text rather than
                    // DateTime values. That is why the batch above sets the date order.
                    cmd.Parameters.AddWithValue("@bar_create_date", string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
                    cmd.Parameters.AddWithValue("@bar_lastup_user", 1);
                    cmd.Parameters.AddWithValue("@bar_lastup_date", string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
                    cmd.Parameters.AddWithValue("@bar_special1", "mirolia");
                    cmd.Parameters.AddWithValue("@bar_special2", "");
                    cmd.Parameters.AddWithValue("@bar_special3", "");
                    cmd.Parameters.AddWithValue("@bar_kodu", barkod);
                    cmd.Parameters.AddWithValue("@bar_stokkodu", stokKodu);
                    cmd.Parameters.AddWithValue("@bar_partikodu", partiKodu);
                    cmd.Parameters.AddWithValue("@bar_lotno", lotNo);
                    cmd.Parameters.AddWithValue("@bar_serino_veya_bagkodu", "");
                    cmd.Parameters.AddWithValue("@bar_barkodtipi", barkodTipi);
                    cmd.Parameters.AddWithValue("@bar_icerigi", 0);
                    cmd.Parameters.AddWithValue("@bar_birimpntr", 1);
                    cmd.Parameters.AddWithValue("@bar_master", false);
                    cmd.Parameters.AddWithValue("@bar_bedenpntr", 0);
                    cmd.Parameters.AddWithValue("@bar_renkpntr", 0);
                    cmd.Parameters.AddWithValue("@bar_baglantitipi", baglantiTipi);
                    cmd.Parameters.AddWithValue("@bar_har_uid", "00000000-0000-0000-0000-000000000000");
                    cmd.Parameters.AddWithValue("@bar_asortitanimkodu", "");
                    cmd.ExecuteNonQuery();


                    // Bağlantı kapatılıyor
                    con.Close();
                    // Only set after ExecuteNonQuery returns, so true means the insert ran. Any
                    // failure before that leaves the initial false.
                    sonuc = true;
                }

                catch
                {
                    con.Close();
                }
            }
            return sonuc;
        }


        /// <summary>
        /// True if a price row exists for the stock code and list number in either the given store
        /// or store 0. A row for all stores therefore also counts as a match for any specific
        /// store.
        /// </summary>
        public bool FiyatVarmi(string stokKodu, string depoNo, string fiyatListeNumarasi)
        {
            bool sonuc = false;
            // Store and list numbers are given as strings and compared with the columns on the
            // server. Text that cannot be converted fails the query, and the catch turns that into
            // false.
            string sorgu = "SELECT * FROM STOK_SATIS_FIYAT_LISTELERI  WITH (NOLOCK) WHERE sfiyat_stokkod=@stokKodu and sfiyat_deposirano IN (0,@depoNo) AND sfiyat_listesirano = @fiyatListeNumarasi";
            using (SqlConnection con = new SqlConnection(connectionStringOku()))
            {
                try
                {
                    con.Open();
                    SqlCommand cmd = new SqlCommand(sorgu, con);
                    cmd.CommandTimeout = 7200;
                    cmd.Parameters.AddWithValue("@stokKodu", stokKodu ?? "");
                    cmd.Parameters.AddWithValue("@depoNo", depoNo ?? "");
                    cmd.Parameters.AddWithValue("@fiyatListeNumarasi", fiyatListeNumarasi ?? "");
                    SqlDataReader dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        sonuc = true;
                    }
                    dr.Close();
                    con.Close();
                }

                catch
                {
                    con.Close();
                }
            }
            return sonuc;
        }





        /// <summary>
        /// Inserts one sales price row for a stock code and list number and returns true if the
        /// insert ran. It does not check for an existing row, so calling it twice creates two rows.
        /// </summary>
        public bool FiyatKaydet(string stokKodu,string fiyatListeSiraNo, string depoNo,double fiyat)
        {
            bool sonuc = false;
            // SET DATEFORMAT ymd is part of the batch; the create and update dates here are sent
            // as DateTime parameters.
            string sorgu = $@"SET DATEFORMAT ymd INSERT INTO [dbo].[STOK_SATIS_FIYAT_LISTELERI]
           ([sfiyat_DBCno]
           ,[sfiyat_SpecRECno]
           ,[sfiyat_iptal]
           ,[sfiyat_fileid]
           ,[sfiyat_hidden]
           ,[sfiyat_kilitli]
           ,[sfiyat_degisti]
           ,[sfiyat_checksum]
           ,[sfiyat_create_user]
           ,[sfiyat_create_date]
           ,[sfiyat_lastup_user]
           ,[sfiyat_lastup_date]
           ,[sfiyat_special1]
           ,[sfiyat_special2]
           ,[sfiyat_special3]
           ,[sfiyat_stokkod]
           ,[sfiyat_listesirano]
           ,[sfiyat_deposirano]
           ,[sfiyat_odemeplan]
           ,[sfiyat_birim_pntr]
           ,[sfiyat_fiyati]
           ,[sfiyat_doviz]
           ,[sfiyat_iskontokod]
           ,[sfiyat_deg_nedeni]
           ,[sfiyat_primyuzdesi]
           ,[sfiyat_kampanyakod]
           ,[sfiyat_doviz_kuru])
     VALUES
           (@sfiyat_DBCno
           ,@sfiyat_SpecRECno
           ,@sfiyat_iptal
           ,@sfiyat_fileid
           ,@sfiyat_hidden
           ,@sfiyat_kilitli
           ,@sfiyat_degisti
           ,@sfiyat_checksum
           ,@sfiyat_create_user
           ,@sfiyat_create_date
           ,@sfiyat_lastup_user
           ,@sfiyat_lastup_date
           ,@sfiyat_special1
           ,@sfiyat_special2
           ,@sfiyat_special3
           ,@sfiyat_stokkod
           ,@sfiyat_listesirano
           ,@sfiyat_deposirano
           ,@sfiyat_odemeplan
           ,@sfiyat_birim_pntr
           ,@sfiyat_fiyati
           ,@sfiyat_doviz
           ,@sfiyat_iskontokod
           ,@sfiyat_deg_nedeni
           ,@sfiyat_primyuzdesi
           ,@sfiyat_kampanyakod
           ,@sfiyat_doviz_kuru
		   )";
            using (SqlConnection con = new SqlConnection(connectionStringOku()))
            {
                try
                {
                    con.Open();
                    SqlCommand cmd = new SqlCommand(sorgu, con);
                    cmd.CommandTimeout = 7200;
                    cmd.Parameters.AddWithValue("@sfiyat_DBCno", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_SpecRECno", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_iptal", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_fileid", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_hidden", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_kilitli", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_degisti", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_checksum", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_create_user", 1);
                    cmd.Parameters.AddWithValue("@sfiyat_create_date", DateTime.Now);
                    cmd.Parameters.AddWithValue("@sfiyat_lastup_user", 1);
                    cmd.Parameters.AddWithValue("@sfiyat_lastup_date", DateTime.Now);
                    cmd.Parameters.AddWithValue("@sfiyat_special1", "mirolia");
                    cmd.Parameters.AddWithValue("@sfiyat_special2", "");
                    cmd.Parameters.AddWithValue("@sfiyat_special3", "");
                    cmd.Parameters.AddWithValue("@sfiyat_stokkod", stokKodu);
                    cmd.Parameters.AddWithValue("@sfiyat_listesirano", fiyatListeSiraNo);
                    // The store number written is always 0, so the row applies to store 0.
                    // FiyatVarmi also counts this row when asked about any specific store.
                    cmd.Parameters.AddWithValue("@sfiyat_deposirano", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_odemeplan", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_birim_pntr", 1);
                    cmd.Parameters.AddWithValue("@sfiyat_fiyati", fiyat);
                    cmd.Parameters.AddWithValue("@sfiyat_doviz", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_iskontokod", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_deg_nedeni", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_primyuzdesi", 0);
                    cmd.Parameters.AddWithValue("@sfiyat_kampanyakod", "");
                    cmd.Parameters.AddWithValue("@sfiyat_doviz_kuru", 0);
                    cmd.ExecuteNonQuery();

                    // Bağlantı kapatılıyor
                    con.Close();
                    // Set after the insert returns. Any exception, including a database error,
                    // leaves false, and the error itself is discarded.
                    sonuc = true;
                }

                catch
                {
                    con.Close();
                }
            }
            return sonuc;
        }

        /// <summary>
        /// Sets the price on every row for this stock code and list number, in all stores, and
        /// stamps the update time on the server with GETDATE().
        /// </summary>
        public bool FiyatGuncelle(string stokKodu, string fiyatListeSirano, double fiyat)
        {
            // The WHERE clause has no store condition, so rows for store 0 and for specific stores
            // are all changed together.
            string sorgu = "UPDATE STOK_SATIS_FIYAT_LISTELERI Set sfiyat_fiyati=@fiyat,sfiyat_lastup_user=1,sfiyat_lastup_date=GETDATE() Where sfiyat_stokkod=@stokKodu and sfiyat_listesirano=@fiyatListeSirano";
            // Returns true whenever the statement runs without a SqlException, even if no row
            // matched. A missing price therefore has to be found with FiyatVarmi, not from this
            // result.
            bool sonuc = SQLCalistir(sorgu,
                new SqlParameter("@fiyat", fiyat),
                new SqlParameter("@stokKodu", stokKodu ?? ""),
                new SqlParameter("@fiyatListeSirano", fiyatListeSirano ?? ""));
            return sonuc;
        }
    }
}
