/*
 * Dialog for choosing a firmware image from an online list. On load it downloads an XML list named
 * after the parent's version to a file, fills the grid with revision, date, description and hidden
 * URL and CRC columns, then deletes the file. OK downloads the selected image into memory and
 * hands it, with its CRC and revision, to the parent form set through setParent. Both OK and
 * Cancel set the parent's webCancel flag before closing. Each web request goes through
 * getWebClient, which applies the parent's proxy settings.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using CustomRoundButton;

namespace eLeReSConfigurator
{
    public partial class Form2 : System.Windows.Forms.Form
    {
		/// <summary>
		/// Must be set through setParent before the form loads, since reload and both buttons read
		/// from it.
		/// </summary>
		FMW parF;

        public Form2()
        {
            InitializeComponent();
        }

		public void setParent(FMW pf) {
			parF = pf;
		}

        /// <summary>
        /// Never returns null. When the parent enables a proxy, it is built from address:port, with
        /// the parent's proxy user and pwd as credentials.
        /// </summary>
        public System.Net.WebClient getWebClient()
        {
            System.Net.WebClient webClient = new System.Net.WebClient();
            System.Net.IWebProxy proxyObj = null;
            string s;
            System.Net.NetworkCredential mycreds;
            
            if (parF.mw.px_enabled)
            {
                s = parF.mw.px_address;
                s += ":" + parF.mw.px_port;
                proxyObj = new System.Net.WebProxy(s);
                mycreds = new System.Net.NetworkCredential(parF.mw.px_user, parF.pwd);
                proxyObj.Credentials = mycreds;
                webClient.Proxy = proxyObj;
            }
            return webClient;
        }

        private void reload()
        {
            string path;

            path = ".";

            dataGridView1.Rows.Clear();
            System.Net.WebClient webClient = getWebClient();
            if (webClient == null)
                return;
            try
            {
                // The file name carries the parent's version with dots turned into underscores and
                // spaces removed, so 1.2 beta becomes 1_2beta.
                string address = "http://firmware.example/eleres/fmw/firmware_db" + parF.mw.vers.Replace('.', '_').Replace(" ", "") + ".xml";
                webClient.DownloadFile(address, Path.Combine(path, "firmwareVersions.xml"));
            }
            catch (Exception e1)
            {
                System.Windows.Forms.MessageBox.Show(e1.Message, ResManager.getLString("ERROR"));
                return;
            }

            int i = 0;
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // A null resolver stops the document from fetching external resources such as a
                // DTD.
                doc.XmlResolver = null;
                doc.Load(Path.Combine(path, "firmwareVersions.xml"));

                // Each child of the root element becomes one row; a missing child element throws,
                // which ends the loop and keeps the rows added so far.
                XmlNode versions = doc.SelectSingleNode("/RendabexFirmwareVersions");
                XmlNodeList root = versions.ChildNodes;
                foreach (XmlNode node in root)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    row.CreateCells(dataGridView1);
                    row.Cells[0].Value = node["revision"].InnerText;
                    row.Cells[1].Value = node["releaseDate"].InnerText;
                    row.Cells[2].Value = node["description"].InnerText;
                    row.Cells[3].Value = node["fileUrl"].InnerText;
                    row.Cells[4].Value = node["CRC"].InnerText;
                    dataGridView1.Rows.Add(row);
                    dataGridView1.AutoResizeRow(i++);
                    // Rows are re-sorted after each add, newest first by comparing the release
                    // date text.
                    dataGridView1.Sort(dataGridView1.Columns[1], System.ComponentModel.ListSortDirection.Descending);
                    dataGridView1.Show();
                }
            }
            catch (Exception e2)
            {
                System.Windows.Forms.MessageBox.Show(e2.Message, ResManager.getLString("ERROR"));
            }

            // i counts the added rows; when there are any, the first displayed row is selected so
            // OK works without a click.
            if (i > 0)
            {
                dataGridView1.CurrentCell = dataGridView1[0, 0];
                dataGridView1.Rows[0].Selected = true;
            }

            // Also runs after a parse failure; a failed download returns before reaching this
            // line.
            System.IO.File.Delete(Path.Combine(path, "firmwareVersions.xml"));
        }

        private void Form2_Load(object sender, System.EventArgs e)
        {
            reload();
        }

		private void customRoundButton1_Click(object sender, System.EventArgs e) {
			parF.webCancel=true;
			this.Close();
		}

		/// <summary>
		/// Copies in 32 KiB chunks until Read returns 0.
		/// </summary>
		public static void CopyStream(System.IO.Stream input, System.IO.Stream output)
        {
            byte[] buffer = new byte[32768];
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);
            }
        }

		/// <summary>
		/// Reads the URL, CRC and revision from the selected row and downloads the file into
		/// memory. On a download error the form stays open and webCancel is left unchanged.
		/// </summary>
		void customRoundButton2_Click(object sender, EventArgs e) {
			string url;
			if (dataGridView1.SelectedRows.Count > 0)
			{
				url = dataGridView1.SelectedRows[0].Cells[3].Value.ToString();
			    parF.crc = dataGridView1.SelectedRows[0].Cells[4].Value.ToString();
			    parF.fwver = dataGridView1.SelectedRows[0].Cells[0].Value.ToString();
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(ResManager.getLString("BL_SEL_FILE"), ResManager.getLString("INFORMATION"));
				return;
			}
			System.Net.WebClient webClient = getWebClient();
			if (webClient == null)
				return;
			try
			{
				using (System.IO.Stream inStream = webClient.OpenRead(url))
				{
					MemoryStream ms = new MemoryStream();
					CopyStream(inStream, ms);
					inStream.Close();
					parF.firmware = ms.ToArray();
					ms.Close();
				}
			}
			catch (Exception e1)
			{
				MessageBox.Show(e1.Message, ResManager.getLString("ERROR"));
				return;
			}
			parF.webCancel = false;
			this.Close();
		}

		/// <summary>
		/// Header clicks have row index -1 and are ignored; any other cell click selects its whole
		/// row and moves the current cell to column 0.
		/// </summary>
		void DataGridView1CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0)
				return;
			dataGridView1.CurrentCell = dataGridView1[0, e.RowIndex];
			dataGridView1.Rows[e.RowIndex].Selected = true;
		}
    }
}
