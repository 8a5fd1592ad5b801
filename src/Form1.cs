/*
 * Reads the worksheet named Sayfa1 from a chosen Excel file into a grid over OLE DB, then writes
 * each grid row to the database as an order line through one shared Aktarim instance. Choosing a
 * file runs ExcelDoldur, which binds the sheet's DataTable to the grid and enables the Aktar
 * button only if loading succeeded. Aktar then walks the bound rows; for each row that has an
 * order code it makes sure a stock card and a barcode exist, inserts or updates two prices, and
 * either adds a new order line or increases the quantity of the existing one. The grid is the only
 * data passed between loading and transfer, and its column names come from the sheet's header row.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Windows.Forms;

namespace MikroExcelAktarim
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// One instance serves every database call of every transfer run.
        /// </summary>
        Aktarim aktarim = new Aktarim();
        public Form1()
        {
            InitializeComponent();
        }

        private void btnDosyaSec_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Excel File|*.xls;*.xlsx;*.xlsm";
            openFileDialog1.Multiselect = false;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // A file is loaded only when the dialog returned OK with a non-empty name; the
                // full path goes to the text box, which ExcelDoldur reads back as its source.
                if (openFileDialog1.FileName != "")
                {
                    txtDosyaAdi.Text = openFileDialog1.FileName;
                    lblMesaj.Text = openFileDialog1.SafeFileName;

                    ExcelDoldur();
                }
            }
        }
        private void ExcelDoldur()
        {
            try
            {
                dataGridView1.Rows.Clear();
                string connectionString = string.Empty;
                // The Jet provider is used only for .xls files on a 32-bit Windows; every other
                // case, including .xls on 64-bit Windows, goes through the ACE provider. The
                // extension is lower-cased and trimmed, so ".XLS" also matches.
                if (System.IO.Path.GetExtension(txtDosyaAdi.Text).ToLower().Trim() == ".xls" && !Environment.Is64BitOperatingSystem)
                    connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + txtDosyaAdi.Text + ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=2\"";// 32bit windows xls..
                else
                    connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + txtDosyaAdi.Text + ";Extended Properties=\"Excel 12.0;HDR=Yes;IMEX=2\"";// survey for all formats xls,xlsx,xlsb.

                using var connection = new OleDbConnection(connectionString);
                // Reads the whole worksheet named Sayfa1; a workbook without a sheet of that name
                // makes Open or Fill throw, which the catch below turns into a message box.
                var comm = new OleDbCommand("SELECT * FROM [Sayfa1$]", connection);
                connection.Open();

                var da = new OleDbDataAdapter(comm);
                DataSet ds = new DataSet();
                da.Fill(ds);
                var dt = ds.Tables[0];
                dataGridView1.DataSource = dt;
                dataGridView1.ReadOnly = true;//ReadOnly modunda başla.
                // Assumes at least one column; an empty result throws here and ends in the catch,
                // leaving transfer disabled.
                dataGridView1.Columns[0].Width = 400;
                dataGridView1.ClearSelection();

                connection.Close();

                // Transfer is enabled only after every step above succeeded; the catch disables
                // it, so a file that failed to load cannot be transferred.
                btnAktarimBaslat.Enabled = true;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
                btnAktarimBaslat.Enabled = false;
            }
        }

        private void btnAktarimBaslat_Click(object sender, EventArgs e)
        {
            // Both buttons stay disabled while the rows are written, so that a click let
            // through by Application.DoEvents cannot start a second transfer or load a file.
            btnAktarimBaslat.Enabled = btnDosyaSec.Enabled = false;
            try
            {
                // Any exception from the transfer leaves this method, but the finally still
                // re-enables both buttons first.
                DataGriddenAktar();
            }
            finally
            {
                btnAktarimBaslat.Enabled = btnDosyaSec.Enabled = true;
            }
        }
        private void DataGriddenAktar()
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                // Lets the form repaint between rows, so the progress text written to lblMesaj
                // below becomes visible during the loop.
                Application.DoEvents();
                // HDR=Yes has taken the sheet's header as the column names, so the first grid
                // row is already data and every row is processed.
                if (!row.IsNewRow)
                {
                    string so_Tipi = "S";
                    // Every cell is looked up by a sheet header name, so each of these columns
                    // must exist in the sheet or the indexer throws.
                    object orderId = row.Cells["IrsKod"].Value;
                    object tarih = row.Cells["Tarih"].Value;
                    string so_Tarih = TarihFormatla(tarih.ToString());
                    object cariAdi = row.Cells["CariAd"].Value;
                    string so_DepoNo = "1";
                    // Picks the warehouse from digits in the customer name, checked in this order:
                    // the exact name maps to 1, then "2" to 2, "3" to 4, "4" to 3, "5" to 5,
                    // anything else to 1. For example "MAĞAZA 34" contains "3" first in the order
                    // of checks and gets 4.
                    if (cariAdi.ToString().Trim() == "ÖRNEK CARİ") so_DepoNo = "1";
                    else if (cariAdi.ToString().Trim().Contains("2")) so_DepoNo = "2";
                    else if (cariAdi.ToString().Trim().Contains("3")) so_DepoNo = "4";
                    else if (cariAdi.ToString().Trim().Contains("4")) so_DepoNo = "3";
                    else if (cariAdi.ToString().Trim().Contains("5")) so_DepoNo = "5";
                    else so_DepoNo = "1";
                    object sonBarkodNo = row.Cells["OzelKod1"].Value;
                    object aciklama = row.Cells["Ad"].Value;
                    // The trimmed product code is the key for the stock card, barcode, prices and
                    // order line below.
                    string modelNo = row.Cells["UrunKod"].Value.ToString().Trim();
                    object anaKategoriAdi = row.Cells["UstGrup"].Value;
                    object markAdi = row.Cells["Marka"].Value;
                    object barkodNo = row.Cells["Barkod"].Value;
                    object kirilimNo = row.Cells["Renk"].Value;
                    object kirilimAci = row.Cells["Tanim"].Value;
                    object bedenNo = row.Cells["Beden"].Value;
                    object satilanAdet = row.Cells["Miktar"].Value;
                    object odenenAdet = row.Cells["AmbalajAdet"].Value;
                    object BirimFiyat = row.Cells["BirimFiyat"].Value;
                    object Fiyat = row.Cells["Fiyat"].Value;
                    object IlkPesinFiyat = row.Cells["IlkPesinFiyat"].Value;
                    object IlkTaksitliFiyat = row.Cells["IlkTaksitliFiyat"].Value;

                    // An empty order code cell holds DBNull; such a row is skipped.
                    if (orderId != null && orderId != DBNull.Value)
                    {
                        lblMesaj.Text = sonBarkodNo.ToString() + " " + modelNo + " " + barkodNo?.ToString() + " Aktarılıyor...";
                        if (
                            !aktarim.StokKartiVarmi(modelNo)
                            )
                        {
                            aktarim.StokKartiAc(modelNo, aciklama.ToString(), "ADET", 0, barkodNo.ToString(), 3, 3);
                        }//Stok Kartı açtık
                         //Barkod Kartı açtık(Barkod 0, İsimBarkod 1..)
                        if (!aktarim.BarkodKartiVarmi(barkodNo.ToString()))
                        {
                            aktarim.barkodKaydet(barkodNo.ToString(), modelNo, "", "0");
                        }
                        //İlk Peşin Fiyat KAYIT BÖLÜMÜ....
                        if (!aktarim.FiyatVarmi(modelNo, "0", "1"))
                        {
                            // Commas become dots before an invariant parse, so "12,50" becomes
                            // "12.50" and parses to 12.5. Price 1 comes from IlkPesinFiyat; an
                            // existing price is updated instead of inserted.
                            aktarim.FiyatKaydet(modelNo, "1", "0", double.Parse(IlkPesinFiyat.ToString().Replace(",", "."), CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            aktarim.FiyatGuncelle(modelNo, "1", double.Parse(IlkPesinFiyat.ToString().Replace(",", "."), CultureInfo.InvariantCulture));
                        }
                        //TaksitliFiyat KAYIT BÖLÜMÜ....,IIk Taksitli
                        if (!aktarim.FiyatVarmi(modelNo, "0", "2"))
                        {
                            // Price 2 is filled the same way from IlkTaksitliFiyat.
                            aktarim.FiyatKaydet(modelNo, "2", "0", double.Parse(IlkTaksitliFiyat.ToString().Replace(",", "."), CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            aktarim.FiyatGuncelle(modelNo, "2", double.Parse(IlkTaksitliFiyat.ToString().Replace(",", "."), CultureInfo.InvariantCulture));
                        }

                        //Eğer sipariş satırı varsa miktar artırma işlemi....
                        string stokSatiriVarmi = aktarim.siparisSatiriVarmi(so_Tipi, orderId.ToString(), modelNo);
                        // An empty result means no order line exists yet for this order type,
                        // order code and product; otherwise the result is read as the existing
                        // line's Guid.
                        if (stokSatiriVarmi.Equals(""))
                        {
                            // The same delete runs before every order write, both for a new line
                            // and for an increase.
                            aktarim.SQLCalistir("DELETE FROM SIPARISLER_OZET WHERE so_Tipi IS NULL");
                            // The order code must be an integer, and the date comes from
                            // TarihFormatla, parsed with the current culture.
                            aktarim.SiparisKaydet(so_Tipi, int.Parse(orderId.ToString()), "S01", DateTime.Parse(so_Tarih), modelNo, double.Parse(satilanAdet.ToString()), 0, int.Parse(so_DepoNo), "", 0, 0);
                        }
                        else
                        {
                            aktarim.SQLCalistir("DELETE FROM SIPARISLER_OZET WHERE so_Tipi IS NULL");
                            // If the quantity or the returned Guid fails to parse, the existing
                            // line is left unchanged and no error is shown.
                            if (double.TryParse(satilanAdet.ToString().Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out double miktar)
                                && Guid.TryParse(stokSatiriVarmi, out Guid satirGuid))
                            {
                                // Adds the row's quantity to the stored one; a row for an existing
                                // line with Miktar 3 and a stored sip_miktar of 5 leaves 8.
                                string satiriGuncelle = "UPDATE SIPARISLER Set sip_miktar=(sip_miktar+" + miktar.ToString(CultureInfo.InvariantCulture) + ")  Where sip_Guid=N'" + satirGuid.ToString() + "'";
                                aktarim.SQLCalistir(satiriGuncelle);
                            }
                        }
                    }

                }
            }
            // Shown after the loop ends, including when rows were skipped.
            lblMesaj.Text = "Sipariş Aktarımı tamamlanmıştır.";
        }

        /// <summary>
        /// Takes a date text such as "5.3.2024 00:00:00", keeps the part before the first space and
        /// splits it on dots, giving "05/3/2024". Only the day gets a leading zero; the month is
        /// kept as written. The first part must have at least three dot-separated pieces, or
        /// indexing throws. An empty input returns an empty string.
        /// </summary>
        public string TarihFormatla(string deger)
        {
            string donenSonuc = "";
            if (!deger.Equals(""))
            {
                string[] tarix = deger.Split(' ');
                string[] ttarih = tarix[0].Split('.');
                if (ttarih.Length > 0)
                {
                    if (ttarih[0].Length == 1)
                        donenSonuc = "0" + ttarih[0] + "/" + ttarih[1] + "/" + ttarih[2];
                    else
                        donenSonuc = ttarih[0] + "/" + ttarih[1] + "/" + ttarih[2];
                }
            }
            return donenSonuc;
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        private void Form1_Load_1(object sender, EventArgs e)
        {
            // Transfer stays disabled until a file has been loaded successfully.
            btnAktarimBaslat.Enabled = false;
        }
    }
}
