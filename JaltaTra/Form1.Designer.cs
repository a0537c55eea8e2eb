namespace JaltaTra
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.txtSend = new System.Windows.Forms.TextBox();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.comboBaud = new System.Windows.Forms.ComboBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblIP = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.txtAddress = new System.Windows.Forms.ComboBox();
            this.radioEthernet = new System.Windows.Forms.RadioButton();
            this.radioGPIB = new System.Windows.Forms.RadioButton();
            this.radioSerial = new System.Windows.Forms.RadioButton();
            this.label21 = new System.Windows.Forms.Label();
            this.btnRescan = new System.Windows.Forms.Button();
            this.comboComPort = new System.Windows.Forms.ComboBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveStoredSequenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadStoredSequenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.instructionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.listBoxSeq = new System.Windows.Forms.ListBox();
            this.pictureError = new System.Windows.Forms.PictureBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnAddToList = new System.Windows.Forms.Button();
            this.btnRemoveLastFromList = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnSendSeq = new System.Windows.Forms.Button();
            this.btnAbort = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnInsertDelay = new System.Windows.Forms.Button();
            this.btnInsertWaitStable = new System.Windows.Forms.Button();
            this.btnInsertRepeatFromTimesN = new System.Windows.Forms.Button();
            this.chkErrorChecking = new System.Windows.Forms.CheckBox();
            this.groupBoxButtons = new System.Windows.Forms.GroupBox();
            this.panel2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureError)).BeginInit();
            this.groupBoxButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtSend
            // 
            this.txtSend.Location = new System.Drawing.Point(11, 116);
            this.txtSend.Name = "txtSend";
            this.txtSend.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSend.Size = new System.Drawing.Size(573, 20);
            this.txtSend.TabIndex = 0;
            this.txtSend.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSend_KeyPress);
            // 
            // txtLog
            // 
            this.txtLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtLog.Location = new System.Drawing.Point(0, 412);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(854, 125);
            this.txtLog.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.comboBaud);
            this.panel2.Controls.Add(this.lblAddress);
            this.panel2.Controls.Add(this.lblPort);
            this.panel2.Controls.Add(this.lblIP);
            this.panel2.Controls.Add(this.txtPort);
            this.panel2.Controls.Add(this.txtIP);
            this.panel2.Controls.Add(this.txtAddress);
            this.panel2.Controls.Add(this.radioEthernet);
            this.panel2.Controls.Add(this.radioGPIB);
            this.panel2.Controls.Add(this.radioSerial);
            this.panel2.Controls.Add(this.label21);
            this.panel2.Controls.Add(this.btnRescan);
            this.panel2.Controls.Add(this.comboComPort);
            this.panel2.Location = new System.Drawing.Point(1, 34);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(848, 49);
            this.panel2.TabIndex = 23;
            // 
            // comboBaud
            // 
            this.comboBaud.FormattingEnabled = true;
            this.comboBaud.Location = new System.Drawing.Point(152, 18);
            this.comboBaud.Name = "comboBaud";
            this.comboBaud.Size = new System.Drawing.Size(67, 21);
            this.comboBaud.TabIndex = 57;
            this.comboBaud.Text = "57600";
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(387, 25);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(48, 13);
            this.lblAddress.TabIndex = 56;
            this.lblAddress.Text = "Address:";
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(718, 26);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(29, 13);
            this.lblPort.TabIndex = 55;
            this.lblPort.Text = "Port:";
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(582, 23);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(20, 13);
            this.lblIP.TabIndex = 54;
            this.lblIP.Text = "IP:";
            this.lblIP.Visible = false;
            // 
            // txtPort
            // 
            this.txtPort.Enabled = false;
            this.txtPort.Location = new System.Drawing.Point(753, 22);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(59, 20);
            this.txtPort.TabIndex = 53;
            this.txtPort.Text = "49405";
            // 
            // txtIP
            // 
            this.txtIP.Enabled = false;
            this.txtIP.Location = new System.Drawing.Point(608, 22);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(104, 20);
            this.txtIP.TabIndex = 52;
            this.txtIP.Text = "10.0.0.20";
            // 
            // txtAddress
            // 
            this.txtAddress.Enabled = false;
            this.txtAddress.FormattingEnabled = true;
            this.txtAddress.Location = new System.Drawing.Point(441, 21);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(47, 21);
            this.txtAddress.TabIndex = 51;
            this.txtAddress.Text = "1";
            // 
            // radioEthernet
            // 
            this.radioEthernet.AutoSize = true;
            this.radioEthernet.Location = new System.Drawing.Point(511, 22);
            this.radioEthernet.Name = "radioEthernet";
            this.radioEthernet.Size = new System.Drawing.Size(65, 17);
            this.radioEthernet.TabIndex = 50;
            this.radioEthernet.Text = "Ethernet";
            this.radioEthernet.UseVisualStyleBackColor = true;
            this.radioEthernet.CheckedChanged += new System.EventHandler(this.radioEthernet_CheckedChanged);
            // 
            // radioGPIB
            // 
            this.radioGPIB.AutoSize = true;
            this.radioGPIB.Location = new System.Drawing.Point(331, 21);
            this.radioGPIB.Name = "radioGPIB";
            this.radioGPIB.Size = new System.Drawing.Size(50, 17);
            this.radioGPIB.TabIndex = 49;
            this.radioGPIB.Text = "GPIB";
            this.radioGPIB.UseVisualStyleBackColor = true;
            this.radioGPIB.CheckedChanged += new System.EventHandler(this.radioGPIB_CheckedChanged);
            // 
            // radioSerial
            // 
            this.radioSerial.AutoSize = true;
            this.radioSerial.Location = new System.Drawing.Point(22, 19);
            this.radioSerial.Name = "radioSerial";
            this.radioSerial.Size = new System.Drawing.Size(51, 17);
            this.radioSerial.TabIndex = 48;
            this.radioSerial.Text = "Serial";
            this.radioSerial.UseVisualStyleBackColor = true;
            this.radioSerial.CheckedChanged += new System.EventHandler(this.radioSerial_CheckedChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(131, 2);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(549, 13);
            this.label21.TabIndex = 47;
            this.label21.Text = "-------------------------------------------------------------------------- COMMUNICATION --------------------------------------------------------------------------";
            // 
            // btnRescan
            // 
            this.btnRescan.Location = new System.Drawing.Point(225, 17);
            this.btnRescan.Name = "btnRescan";
            this.btnRescan.Size = new System.Drawing.Size(54, 22);
            this.btnRescan.TabIndex = 46;
            this.btnRescan.Text = "Rescan";
            this.btnRescan.UseVisualStyleBackColor = true;
            this.btnRescan.Click += new System.EventHandler(this.btnRescan_Click);
            // 
            // comboComPort
            // 
            this.comboComPort.FormattingEnabled = true;
            this.comboComPort.Location = new System.Drawing.Point(79, 18);
            this.comboComPort.Name = "comboComPort";
            this.comboComPort.Size = new System.Drawing.Size(67, 21);
            this.comboComPort.TabIndex = 27;
            this.comboComPort.Text = "COM1";
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(11, 89);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(122, 21);
            this.btnConnect.TabIndex = 24;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(854, 24);
            this.menuStrip1.TabIndex = 26;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveStoredSequenceToolStripMenuItem,
            this.loadStoredSequenceToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // saveStoredSequenceToolStripMenuItem
            // 
            this.saveStoredSequenceToolStripMenuItem.Name = "saveStoredSequenceToolStripMenuItem";
            this.saveStoredSequenceToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.saveStoredSequenceToolStripMenuItem.Text = "Save Sequence";
            this.saveStoredSequenceToolStripMenuItem.Click += new System.EventHandler(this.saveStoredSequenceToolStripMenuItem_Click);
            // 
            // loadStoredSequenceToolStripMenuItem
            // 
            this.loadStoredSequenceToolStripMenuItem.Name = "loadStoredSequenceToolStripMenuItem";
            this.loadStoredSequenceToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.loadStoredSequenceToolStripMenuItem.Text = "Load Sequence";
            this.loadStoredSequenceToolStripMenuItem.Click += new System.EventHandler(this.loadStoredSequenceToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.instructionsToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // instructionsToolStripMenuItem
            // 
            this.instructionsToolStripMenuItem.Name = "instructionsToolStripMenuItem";
            this.instructionsToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.instructionsToolStripMenuItem.Text = "Instructions";
            this.instructionsToolStripMenuItem.Click += new System.EventHandler(this.instructionsToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // listBoxSeq
            // 
            this.listBoxSeq.AllowDrop = true;
            this.listBoxSeq.FormattingEnabled = true;
            this.listBoxSeq.Location = new System.Drawing.Point(11, 143);
            this.listBoxSeq.Name = "listBoxSeq";
            this.listBoxSeq.Size = new System.Drawing.Size(573, 264);
            this.listBoxSeq.TabIndex = 27;
            this.listBoxSeq.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxSeq_MouseDoubleClick);
            // 
            // pictureError
            // 
            this.pictureError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureError.Image = ((System.Drawing.Image)(resources.GetObject("pictureError.Image")));
            this.pictureError.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureError.InitialImage")));
            this.pictureError.Location = new System.Drawing.Point(797, 98);
            this.pictureError.Name = "pictureError";
            this.pictureError.Size = new System.Drawing.Size(52, 46);
            this.pictureError.TabIndex = 42;
            this.pictureError.TabStop = false;
            this.pictureError.Visible = false;
            this.pictureError.Click += new System.EventHandler(this.pictureError_Click);
            // 
            // btnSend
            // 
            this.btnSend.Enabled = false;
            this.btnSend.Location = new System.Drawing.Point(6, 18);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(122, 21);
            this.btnSend.TabIndex = 26;
            this.btnSend.Text = "Send command";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnAddToList
            // 
            this.btnAddToList.Location = new System.Drawing.Point(6, 45);
            this.btnAddToList.Name = "btnAddToList";
            this.btnAddToList.Size = new System.Drawing.Size(122, 21);
            this.btnAddToList.TabIndex = 29;
            this.btnAddToList.Text = "Add to List";
            this.btnAddToList.UseVisualStyleBackColor = true;
            this.btnAddToList.Click += new System.EventHandler(this.btnAddToList_Click);
            // 
            // btnRemoveLastFromList
            // 
            this.btnRemoveLastFromList.Location = new System.Drawing.Point(6, 72);
            this.btnRemoveLastFromList.Name = "btnRemoveLastFromList";
            this.btnRemoveLastFromList.Size = new System.Drawing.Size(122, 21);
            this.btnRemoveLastFromList.TabIndex = 30;
            this.btnRemoveLastFromList.Text = "Remove Last";
            this.btnRemoveLastFromList.UseVisualStyleBackColor = true;
            this.btnRemoveLastFromList.Click += new System.EventHandler(this.btnRemoveLastFromList_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(6, 99);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(122, 21);
            this.btnClear.TabIndex = 36;
            this.btnClear.Text = "Clear Sequence List";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSendSeq
            // 
            this.btnSendSeq.Enabled = false;
            this.btnSendSeq.Location = new System.Drawing.Point(6, 126);
            this.btnSendSeq.Name = "btnSendSeq";
            this.btnSendSeq.Size = new System.Drawing.Size(122, 21);
            this.btnSendSeq.TabIndex = 37;
            this.btnSendSeq.Text = "Send sequence";
            this.btnSendSeq.UseVisualStyleBackColor = true;
            this.btnSendSeq.Click += new System.EventHandler(this.btnSendSeq_Click);
            // 
            // btnAbort
            // 
            this.btnAbort.Enabled = false;
            this.btnAbort.Location = new System.Drawing.Point(136, 126);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(59, 21);
            this.btnAbort.TabIndex = 38;
            this.btnAbort.Text = "Abort";
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(133, 150);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 39;
            this.label1.Text = "Double-Click";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(144, 165);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 40;
            this.label2.Text = "to Abort";
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Location = new System.Drawing.Point(6, 153);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(122, 21);
            this.btnMoveUp.TabIndex = 41;
            this.btnMoveUp.Text = "Move Up";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Location = new System.Drawing.Point(6, 180);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(122, 21);
            this.btnMoveDown.TabIndex = 42;
            this.btnMoveDown.Text = "Move Down";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnInsertDelay
            // 
            this.btnInsertDelay.Location = new System.Drawing.Point(6, 207);
            this.btnInsertDelay.Name = "btnInsertDelay";
            this.btnInsertDelay.Size = new System.Drawing.Size(122, 21);
            this.btnInsertDelay.TabIndex = 43;
            this.btnInsertDelay.Text = "Insert Delay";
            this.btnInsertDelay.UseVisualStyleBackColor = true;
            this.btnInsertDelay.Click += new System.EventHandler(this.btnInsertDelay_Click);
            // 
            // btnInsertWaitStable
            // 
            this.btnInsertWaitStable.Location = new System.Drawing.Point(6, 234);
            this.btnInsertWaitStable.Name = "btnInsertWaitStable";
            this.btnInsertWaitStable.Size = new System.Drawing.Size(122, 21);
            this.btnInsertWaitStable.TabIndex = 44;
            this.btnInsertWaitStable.Text = "Insert Wait Stable";
            this.btnInsertWaitStable.UseVisualStyleBackColor = true;
            this.btnInsertWaitStable.Click += new System.EventHandler(this.btnInsertWaitStable_Click);
            // 
            // btnInsertRepeatFromTimesN
            // 
            this.btnInsertRepeatFromTimesN.Location = new System.Drawing.Point(6, 261);
            this.btnInsertRepeatFromTimesN.Name = "btnInsertRepeatFromTimesN";
            this.btnInsertRepeatFromTimesN.Size = new System.Drawing.Size(122, 21);
            this.btnInsertRepeatFromTimesN.TabIndex = 45;
            this.btnInsertRepeatFromTimesN.Text = "Insert Repeat";
            this.btnInsertRepeatFromTimesN.UseVisualStyleBackColor = true;
            this.btnInsertRepeatFromTimesN.Click += new System.EventHandler(this.btnInsertRepeatFromTimesN_Click);
            // 
            // chkErrorChecking
            // 
            this.chkErrorChecking.AutoSize = true;
            this.chkErrorChecking.Checked = true;
            this.chkErrorChecking.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkErrorChecking.Location = new System.Drawing.Point(6, 286);
            this.chkErrorChecking.Name = "chkErrorChecking";
            this.chkErrorChecking.Size = new System.Drawing.Size(95, 17);
            this.chkErrorChecking.TabIndex = 42;
            this.chkErrorChecking.Text = "Error checking";
            this.chkErrorChecking.UseVisualStyleBackColor = true;
            // 
            // groupBoxButtons
            // 
            this.groupBoxButtons.Controls.Add(this.chkErrorChecking);
            this.groupBoxButtons.Controls.Add(this.btnInsertRepeatFromTimesN);
            this.groupBoxButtons.Controls.Add(this.btnInsertWaitStable);
            this.groupBoxButtons.Controls.Add(this.btnInsertDelay);
            this.groupBoxButtons.Controls.Add(this.btnMoveDown);
            this.groupBoxButtons.Controls.Add(this.btnMoveUp);
            this.groupBoxButtons.Controls.Add(this.label2);
            this.groupBoxButtons.Controls.Add(this.label1);
            this.groupBoxButtons.Controls.Add(this.btnAbort);
            this.groupBoxButtons.Controls.Add(this.btnSendSeq);
            this.groupBoxButtons.Controls.Add(this.btnClear);
            this.groupBoxButtons.Controls.Add(this.btnRemoveLastFromList);
            this.groupBoxButtons.Controls.Add(this.btnAddToList);
            this.groupBoxButtons.Controls.Add(this.btnSend);
            this.groupBoxButtons.Location = new System.Drawing.Point(590, 98);
            this.groupBoxButtons.Name = "groupBoxButtons";
            this.groupBoxButtons.Size = new System.Drawing.Size(201, 309);
            this.groupBoxButtons.TabIndex = 41;
            this.groupBoxButtons.TabStop = false;
            this.groupBoxButtons.Text = "Controls";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(854, 537);
            this.Controls.Add(this.pictureError);
            this.Controls.Add(this.groupBoxButtons);
            this.Controls.Add(this.listBoxSeq);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.txtSend);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "IxsaRo (with GPIB) v1.4.0";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureError)).EndInit();
            this.groupBoxButtons.ResumeLayout(false);
            this.groupBoxButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox txtSend;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblIP;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.ComboBox txtAddress;
        private System.Windows.Forms.RadioButton radioEthernet;
        private System.Windows.Forms.RadioButton radioGPIB;
        private System.Windows.Forms.RadioButton radioSerial;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button btnRescan;
        private System.Windows.Forms.ComboBox comboComPort;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveStoredSequenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadStoredSequenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem instructionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ListBox listBoxSeq;
        private System.Windows.Forms.ComboBox comboBaud;
        private System.Windows.Forms.PictureBox pictureError;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnAddToList;
        private System.Windows.Forms.Button btnRemoveLastFromList;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnSendSeq;
        private System.Windows.Forms.Button btnAbort;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnInsertDelay;
        private System.Windows.Forms.Button btnInsertWaitStable;
        private System.Windows.Forms.Button btnInsertRepeatFromTimesN;
        private System.Windows.Forms.CheckBox chkErrorChecking;
        private System.Windows.Forms.GroupBox groupBoxButtons;
    }
}
