/*
 * Dialog where the user gives a customer code, either typed into a text box or picked from a
 * broker-supplied list, and checks it by asking the broker for connection parameters. Init must be
 * called before the form loads, because the Load handler reads the browse flag, filter and broker
 * location that Init sets. Load then chooses between the text box and the combo and may fall back
 * to the text box. The Test and Ok buttons both go through pfTestConnection, which reads
 * CustomerCode. Ok closes with DialogResult.OK only when that check passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VALLAREX.Utils.Trace;
using VALLAREX.Cosmo.Runtime;
using VALLAREX.Utils.Windows.Forms;
using VALLAREX.Configuration;
using VALLAREX.Cosmo.Interop;
using VALLAREX.StartDSNet;
using VALLAREX.Utils;
using VALLAREX.Utils.WCF;

namespace VALLAREX.StartDSNet
{
public class ConnectionToServerInfoSaas : Form
{
    /// <summary>
    /// Can be cleared by the Load handler when no browse list is available, which switches
    /// CustomerCode over to the text box.
    /// </summary>
    private bool m_BrowseConfig;
    private VALLAREX.Utils.WCF.BrokerBrowserLocation mBrokerBrowserLocation;
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.Button button2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button button3;
    private System.Windows.Forms.TextBox textBox_CustomerCode;
    private System.Windows.Forms.ComboBox comboBox_configList;

    /// <summary>
    /// In browse mode this reads the combo selection; the form leaves browse mode when the broker
    /// gives no list, so the combo then always has a selection.
    /// </summary>
    internal string CustomerCode
    {
        get
        {
            using (TraceContext context = new TraceContext())
            {
                string lCustomerCode = "";

                if (m_BrowseConfig)
                    lCustomerCode = ((VALLAREX.Utils.WCF.DSConfigInfo)comboBox_configList.SelectedItem).Code;
                else
                    lCustomerCode = textBox_CustomerCode.Text;

                context.TraceMessage("m_BrowseConfig=" + m_BrowseConfig + " CustomerCode=" + lCustomerCode);
                return lCustomerCode;
            }
        }
    }

    /// <summary>
    /// Empty unless Init sets it; the value CURRENTCUSTOMERCODE is replaced by the stored customer
    /// code before browsing.
    /// </summary>
    private string m_browserfilter = "";
    /// <summary>
    /// Used here only in the success trace message.
    /// </summary>
    internal string mServerintegrationName = "";
    public ConnectionToServerInfoSaas()
    {
        InitializeComponent();
    }

    internal void Init(bool pBrowseConfig, VALLAREX.Utils.WCF.BrokerBrowserLocation pBrokerBrowserLocation, string pbrowserfilter)
    {
        m_browserfilter = pbrowserfilter;
        m_BrowseConfig = pBrowseConfig;
        mBrokerBrowserLocation = pBrokerBrowserLocation;
    }

    /// <summary>
    /// A failure reading the stored customer code is traced and ignored, leaving it empty; any
    /// other exception is traced and rethrown to the code showing the form.
    /// </summary>
    private void ConnectionToServerInfo_Load(object sender, EventArgs e)
    {
        using (TraceContext context = new TraceContext())
        {
            try
            {
                //Carica Ultimo codice cliente caricato, se disponibile
                string lcustomercode = "";
                try
                {
                    VALLAREXConfigStorage.GetParameter(ConfigManager.ProductConfig,
                                                 "Client",
                                                 "remoting",
                                                 "customercode",
                                                 "",
                                                 VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                                                 ref lcustomercode);
                }
                catch (Exception ex1)
                {
                    context.TraceError(ex1);
                }

                if (!m_BrowseConfig)
                    pfAactivateTextbox(lcustomercode);
                else
                {
                    string lretcode;
                    string ldescr;
                    string filtertext = this.m_browserfilter;

                    // ToUpper makes the keyword match case-insensitive, so "currentCustomerCode"
                    // is also replaced by the stored Client/remoting/customercode value.
                    if (filtertext.ToUpper() == "CURRENTCUSTOMERCODE")
                        VALLAREXConfigStorage.GetParameter(SystemParameters.PRODUCT_CONFIG,
                                "Client",
                                "remoting",
                                 "customercode",
                                "",
                                VALLAREXConfigStorage.PARAMETER_TYPE.SYSTEM,
                                ref filtertext);

                    List<DSConfigInfo> l_DSConfigInfos = ConnectionToDSBrokerManager.DownloadConfigBrowseInfo(this.mBrokerBrowserLocation, filtertext, ConfigManager.ProductConfig, out lretcode, out ldescr);
                    context.TraceMessage("lretcode=" + lretcode + " ldescr=" + ldescr + " l_DSConfigInfos.Count=" + l_DSConfigInfos.Count);
                    // The combo is used only when the broker answers "0" with at least one entry;
                    // otherwise browse mode is switched off and the text box is used, so a "0"
                    // with an empty list also falls back.
                    if (lretcode == "0" && l_DSConfigInfos.Count > 0)
                    {
                        this.textBox_CustomerCode.Visible = false;
                        this.comboBox_configList.Visible = true;

                        comboBox_configList.DisplayMember = "Description";

                        this.comboBox_configList.DataSource = l_DSConfigInfos;

                        // Preselects the first entry whose Code equals the stored customer code;
                        // with no match the combo keeps whatever selection the data binding made.
                        foreach (DSConfigInfo item in l_DSConfigInfos)
                        {
                            if (item.Code == lcustomercode)
                            {
                                comboBox_configList.SelectedItem = item;
                                break;
                            }

                        }
                    }
                    else
                    {
                        m_BrowseConfig = false;
                        pfAactivateTextbox(lcustomercode);
                    }
                }


            }
            catch (Exception ex)
            {
                context.TraceError(ex);
                throw;
            }
        }
    }

    private void pfAactivateTextbox(string lcustomercode)
    {
        textBox_CustomerCode.Text = lcustomercode;
        textBox_CustomerCode.Focus();
    }

    /// <summary>
    /// An empty code or any ordinary failure shows a message and returns false; a non-zero broker
    /// code is turned into an Exception below and lands there too. InteropException propagates
    /// after the wait form is removed. pShowOkConnection controls both the wait form and the
    /// success message, so the Ok button tests silently.
    /// </summary>
    private bool pfTestConnection(bool pShowOkConnection)
    {
        using (TraceContext context = new TraceContext())
        {
            if (string.IsNullOrEmpty(CustomerCode))
            {
                MessageBox.Show("Valorizzare il nome del codice cliente", "Direzione Studio",
                                 MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            try
            {

                if (pShowOkConnection)
                    CWaitForm.displayWaitFormBouncing("Reperimento dei parametri di connessione associati al codice cliente " + textBox_CustomerCode.Text, "Attendere prego..", waitFormStyle.Gear, VALLAREXFormStartPosition.DownRight);

                string lphost;
                string lport;
                string lvdir;
                string lsecured;
                string lrequiresclientcert;
                string ltrademark;
                string lretcode = "";
                string lErrDescr = "";

                // Only the return code and error text are used; connection values and
                // notifications are discarded, so a successful test writes nothing to
                // configuration.
                ConnectionToDSBrokerManagerProxy.DownloadConnectionInfo(CustomerCode, out lphost, out lport,
                                                       out lvdir, out lsecured, out lrequiresclientcert,
                                            	       out ltrademark, out lretcode, out lErrDescr);

                if (lretcode != "0")
                    throw new Exception("Errore di comunicazione. Codice di errore=" + lretcode +
                                     " Descrizione errore=" + lErrDescr);

                CWaitForm.removeWaitForm();

                if (pShowOkConnection)
                    MessageBox.Show("Connessione avvenuta con successo", "Direzione Studio",
                                 MessageBoxButtons.OK, MessageBoxIcon.Information);

                context.TraceMessage("Connessione avvenuta con successo. Server Integration Name=" + this.mServerintegrationName);

                return true;
            }
            catch (InteropException ex)
            {
                context.TraceError((Exception)ex);
                CWaitForm.removeWaitForm();
                throw;
            }
            catch (Exception ex)
            {
                context.TraceError(ex);
                CWaitForm.removeWaitForm();
                MessageBox.Show("Errore di comunicazione con il server specificato." + "\n" + pfexpandMessage(ex),
						         "Direzione Studio", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }
    }

    /// <summary>
    /// Joins the messages of the exception and each inner exception, outermost first, one per line;
    /// an outer "A" wrapping "B" gives "A", a newline, then "B".
    /// </summary>
    private string pfexpandMessage(Exception ex)
    {
        string lmess = "";
        string newline = "";

        while (ex != null)
        {
            lmess = lmess + newline + ex.Message;
            newline = Environment.NewLine;
            ex = ex.InnerException;
        }

        return lmess;
    }

    private void button1_Click(object sender, EventArgs e)
    {
        if (!pfTestConnection(true))
            return;
    }

    /// <summary>
    /// A failed test leaves the dialog open so the user can correct the code.
    /// </summary>
    private void button2_Click(object sender, EventArgs e)
    {
        using (TraceContext context = new TraceContext())
        {

            if (!pfTestConnection(false))
                return;

            DialogResult = DialogResult.OK;
            Close();

        }
    }

    private void button3_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The text box and combo sit at the same spot; the combo starts hidden and is shown by the
    /// Load handler only in browse mode.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionToServerInfoSaas));
        this.button1 = new System.Windows.Forms.Button();
        this.button2 = new System.Windows.Forms.Button();
        this.textBox_CustomerCode = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.button3 = new System.Windows.Forms.Button();
        this.comboBox_configList = new System.Windows.Forms.ComboBox();
        this.SuspendLayout();
        // 
        // button1
        // 
        this.button1.Location = new System.Drawing.Point(341, 12);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(106, 23);
        this.button1.TabIndex = 0;
        this.button1.Text = "Test";
        this.button1.UseVisualStyleBackColor = true;
        this.button1.Click += new System.EventHandler(this.button1_Click);
        // 
        // button2
        // 
        this.button2.Location = new System.Drawing.Point(229, 58);
        this.button2.Name = "button2";
        this.button2.Size = new System.Drawing.Size(106, 23);
        this.button2.TabIndex = 1;
        this.button2.Text = "Ok";
        this.button2.UseVisualStyleBackColor = true;
        this.button2.Click += new System.EventHandler(this.button2_Click);
        // 
        // textBox_CustomerCode
        // 
        this.textBox_CustomerCode.Location = new System.Drawing.Point(94, 12);
        this.textBox_CustomerCode.Name = "textBox_CustomerCode";
        this.textBox_CustomerCode.Size = new System.Drawing.Size(241, 20);
        this.textBox_CustomerCode.TabIndex = 2;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(13, 16);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(75, 13);
        this.label1.TabIndex = 4;
        this.label1.Text = "Codice Cliente";
        // 
        // button3
        // 
        this.button3.Location = new System.Drawing.Point(341, 58);
        this.button3.Name = "button3";
        this.button3.Size = new System.Drawing.Size(103, 23);
        this.button3.TabIndex = 6;
        this.button3.Text = "Cancel";
        this.button3.UseVisualStyleBackColor = true;
        this.button3.Click += new System.EventHandler(this.button3_Click);
        // 
        // comboBox_configList
        // 
        this.comboBox_configList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBox_configList.FormattingEnabled = true;
        this.comboBox_configList.Location = new System.Drawing.Point(94, 11);
        this.comboBox_configList.Name = "comboBox_configList";
        this.comboBox_configList.Size = new System.Drawing.Size(241, 21);
        this.comboBox_configList.TabIndex = 7;
        this.comboBox_configList.Visible = false;
        // 
        // ConnectionToServerInfoSaas
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(459, 97);
        this.Controls.Add(this.comboBox_configList);
        this.Controls.Add(this.button3);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.textBox_CustomerCode);
        this.Controls.Add(this.button2);
        this.Controls.Add(this.button1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ConnectionToServerInfoSaas";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Configurazione Client";
        this.Load += new System.EventHandler(this.ConnectionToServerInfo_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
}
