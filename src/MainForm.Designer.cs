using System;
namespace WfmGeneration
{
	partial class MainForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		private System.Windows.Forms.CheckedListBox checkedListBoxWaveforms;
		private System.Windows.Forms.Label labelWaveforms;
		private System.Windows.Forms.Label labelOutputFolder;
		private System.Windows.Forms.TextBox textBoxOutputFolder;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Button buttonGenerateWaveforms;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonSelectAll;
		private System.Windows.Forms.Button buttonClearSelected;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.CheckedListBox checkedListBoxMultichannelWfms;
		private System.Windows.Forms.Button fileBrowseButton;
		private System.Windows.Forms.RadioButton radioButton32bit;
		private System.Windows.Forms.ComboBox comboBoxNumChannels;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioButton20bit;
		private System.Windows.Forms.RadioButton radioButton24Bit;
		private System.Windows.Forms.RadioButton radioButton16Bit;
		private System.Windows.Forms.Label labelBitDepth;
		private System.Windows.Forms.ComboBox comboBoxSampleRate;
		private System.Windows.Forms.Label labelSampleRate;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.checkedListBoxWaveforms = new System.Windows.Forms.CheckedListBox();
			this.labelWaveforms = new System.Windows.Forms.Label();
			this.labelOutputFolder = new System.Windows.Forms.Label();
			this.textBoxOutputFolder = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.buttonGenerateWaveforms = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonSelectAll = new System.Windows.Forms.Button();
			this.buttonClearSelected = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.checkedListBoxMultichannelWfms = new System.Windows.Forms.CheckedListBox();
			this.fileBrowseButton = new System.Windows.Forms.Button();
			this.radioButton32bit = new System.Windows.Forms.RadioButton();
			this.comboBoxNumChannels = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.radioButton20bit = new System.Windows.Forms.RadioButton();
			this.radioButton24Bit = new System.Windows.Forms.RadioButton();
			this.radioButton16Bit = new System.Windows.Forms.RadioButton();
			this.labelBitDepth = new System.Windows.Forms.Label();
			this.comboBoxSampleRate = new System.Windows.Forms.ComboBox();
			this.labelSampleRate = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// checkedListBoxWaveforms
			// 
			this.checkedListBoxWaveforms.CheckOnClick = true;
			resources.ApplyResources(this.checkedListBoxWaveforms, "checkedListBoxWaveforms");
			this.checkedListBoxWaveforms.FormattingEnabled = true;
			this.checkedListBoxWaveforms.Name = "checkedListBoxWaveforms";
			this.checkedListBoxWaveforms.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.CheckedListBoxWaveformsItemCheck);
			// 
			// labelWaveforms
			// 
			resources.ApplyResources(this.labelWaveforms, "labelWaveforms");
			this.labelWaveforms.Name = "labelWaveforms";
			// 
			// labelOutputFolder
			// 
			resources.ApplyResources(this.labelOutputFolder, "labelOutputFolder");
			this.labelOutputFolder.Name = "labelOutputFolder";
			// 
			// textBoxOutputFolder
			// 
			resources.ApplyResources(this.textBoxOutputFolder, "textBoxOutputFolder");
			this.textBoxOutputFolder.Name = "textBoxOutputFolder";
			// 
			// buttonBrowse
			// 
			resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new System.EventHandler(this.ButtonBrowseClick);
			// 
			// buttonGenerateWaveforms
			// 
			resources.ApplyResources(this.buttonGenerateWaveforms, "buttonGenerateWaveforms");
			this.buttonGenerateWaveforms.Name = "buttonGenerateWaveforms";
			this.buttonGenerateWaveforms.UseVisualStyleBackColor = true;
			this.buttonGenerateWaveforms.Click += new System.EventHandler(this.ButtonGenerateWaveformsClick);
			// 
			// buttonClose
			// 
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.ButtonCloseClick);
			// 
			// buttonSelectAll
			// 
			resources.ApplyResources(this.buttonSelectAll, "buttonSelectAll");
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.UseVisualStyleBackColor = true;
			this.buttonSelectAll.Click += new System.EventHandler(this.ButtonSelectAllClick);
			// 
			// buttonClearSelected
			// 
			resources.ApplyResources(this.buttonClearSelected, "buttonClearSelected");
			this.buttonClearSelected.Name = "buttonClearSelected";
			this.buttonClearSelected.UseVisualStyleBackColor = true;
			this.buttonClearSelected.Click += new System.EventHandler(this.ButtonClearSelectedClick);
			// 
			// checkedListBoxMultichannelWfms
			// 
			this.checkedListBoxMultichannelWfms.CheckOnClick = true;
			resources.ApplyResources(this.checkedListBoxMultichannelWfms, "checkedListBoxMultichannelWfms");
			this.checkedListBoxMultichannelWfms.FormattingEnabled = true;
			this.checkedListBoxMultichannelWfms.Name = "checkedListBoxMultichannelWfms";
			this.checkedListBoxMultichannelWfms.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.CheckedListBoxMultichannelWfmsItemCheck);
			// 
			// fileBrowseButton
			// 
			resources.ApplyResources(this.fileBrowseButton, "fileBrowseButton");
			this.fileBrowseButton.Name = "fileBrowseButton";
			this.fileBrowseButton.UseVisualStyleBackColor = true;
			this.fileBrowseButton.Click += new System.EventHandler(this.fileBrowseButton_Click);
			// 
			// radioButton32bit
			// 
			resources.ApplyResources(this.radioButton32bit, "radioButton32bit");
			this.radioButton32bit.Name = "radioButton32bit";
			this.radioButton32bit.TabStop = true;
			this.radioButton32bit.UseVisualStyleBackColor = true;
			// 
			// comboBoxNumChannels
			// 
			this.comboBoxNumChannels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxNumChannels, "comboBoxNumChannels");
			this.comboBoxNumChannels.FormattingEnabled = true;
			this.comboBoxNumChannels.Name = "comboBoxNumChannels";
			this.comboBoxNumChannels.SelectedIndexChanged += new System.EventHandler(this.comboBoxNumChannels_SelectedIndexChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// radioButton20bit
			// 
			resources.ApplyResources(this.radioButton20bit, "radioButton20bit");
			this.radioButton20bit.Name = "radioButton20bit";
			this.radioButton20bit.TabStop = true;
			this.radioButton20bit.UseVisualStyleBackColor = true;
			// 
			// radioButton24Bit
			// 
			resources.ApplyResources(this.radioButton24Bit, "radioButton24Bit");
			this.radioButton24Bit.Name = "radioButton24Bit";
			this.radioButton24Bit.TabStop = true;
			this.radioButton24Bit.UseVisualStyleBackColor = true;
			// 
			// radioButton16Bit
			// 
			resources.ApplyResources(this.radioButton16Bit, "radioButton16Bit");
			this.radioButton16Bit.Name = "radioButton16Bit";
			this.radioButton16Bit.TabStop = true;
			this.radioButton16Bit.UseVisualStyleBackColor = true;
			// 
			// labelBitDepth
			// 
			resources.ApplyResources(this.labelBitDepth, "labelBitDepth");
			this.labelBitDepth.Name = "labelBitDepth";
			// 
			// comboBoxSampleRate
			// 
			this.comboBoxSampleRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxSampleRate, "comboBoxSampleRate");
			this.comboBoxSampleRate.FormattingEnabled = true;
			this.comboBoxSampleRate.Name = "comboBoxSampleRate";
			// 
			// labelSampleRate
			// 
			resources.ApplyResources(this.labelSampleRate, "labelSampleRate");
			this.labelSampleRate.Name = "labelSampleRate";
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label4
			// 
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.radioButton32bit);
			this.Controls.Add(this.comboBoxNumChannels);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.radioButton20bit);
			this.Controls.Add(this.radioButton24Bit);
			this.Controls.Add(this.radioButton16Bit);
			this.Controls.Add(this.labelBitDepth);
			this.Controls.Add(this.comboBoxSampleRate);
			this.Controls.Add(this.labelSampleRate);
			this.Controls.Add(this.fileBrowseButton);
			this.Controls.Add(this.checkedListBoxMultichannelWfms);
			this.Controls.Add(this.buttonClearSelected);
			this.Controls.Add(this.buttonSelectAll);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonGenerateWaveforms);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.textBoxOutputFolder);
			this.Controls.Add(this.checkedListBoxWaveforms);
			this.Controls.Add(this.labelOutputFolder);
			this.Controls.Add(this.labelWaveforms);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
