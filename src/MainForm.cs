/*
 * Collects the user's choices (which waveforms, sample rate, channel count from 1 to 16, bit depth
 * and an existing output folder) and passes the checked waveform descriptions to a ProgressDialog,
 * shown modally. Waveforms appear in two checked lists: a general list and a multichannel list
 * that holds only the "Channel ID Multichannel" entries. The channel count controls the general
 * list. Entries whose base name contains "Crosstalk" are listed only when more than one channel is
 * chosen. Above 2 channels the list is disabled, and then select-all, clear and generate all skip
 * it. The Generate button's enabled state is kept in step by the ItemCheck handlers and the
 * channel handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace WfmGeneration
{
  /// <summary>
  /// The main form of the WfmGeneration application.
  /// </summary>
  public partial class MainForm : Form
  {
    #region private data members

    /// <summary>
    /// Holds every waveform from Program.Waveforms so that EnableCrosstalk can rebuild the general
    /// list from it on each channel change.
    /// </summary>
    private List<Program.WaveformDescr> waveList = new List<Program.WaveformDescr> ();

    #endregion
    #region constructor & destructor

    /// <summary>
    /// Default constructor.
    /// </summary>
    public MainForm ()
    {
      InitializeComponent ();

      // collect the available waveforms
      foreach (Program.WaveformDescr descr in Program.Waveforms)
      {
        waveList.Add (descr);
      }

      // populate combo box of sample rates
      foreach (int sampleRate in Program.SampleRates)
      {
        comboBoxSampleRate.Items.Add (sampleRate);
      }
      // Selects the fifth sample rate, so Program.SampleRates needs at least five entries or this
      // throws ArgumentOutOfRangeException.
      comboBoxSampleRate.SelectedIndex = 4;

      // populate combo box of channels
      int[] channels = new int[16];
      // Fills the channel counts 1 through 16, so index 0 means one channel.
      for (int i = 0; i < channels.Length; i++)
      {
        channels [i] = i + 1;
      }
      foreach (int channel in channels)
      {
        comboBoxNumChannels.Items.Add (channel);
      }
      comboBoxNumChannels.SelectedIndex = 0;

      radioButton24Bit.Checked = true;

      foreach (Program.WaveformDescr descr in Program.Waveforms)
      {
        // Matching entries also stay in waveList, so they show in the general list as well.
        if (descr.DisplayName.Equals ("Channel ID Multichannel"))
        {
          checkedListBoxMultichannelWfms.Items.Add (descr);
        }
      }
      // Default to disabled Crosstalk Channel Balance
      EnableCrosstalk ();
      checkedListBoxMultichannelWfms.Enabled = true;
      // The open-folder button stays disabled until one generation has run.
      fileBrowseButton.Enabled = false;

      // Defaults the output folder to the user's documents folder.
      textBoxOutputFolder.Text = Environment.GetFolderPath (Environment.SpecialFolder.Personal);
    }

    private void EnableCrosstalk ()
    {
      // Clearing the items also drops their check marks, so every channel change resets the
      // general list's selection.
      checkedListBoxWaveforms.Items.Clear ();
      foreach (Program.WaveformDescr descr in waveList)
      {
        if (!descr.BaseName.Contains ("Crosstalk"))
        {
          checkedListBoxWaveforms.Items.Add (descr);
        }
        else if (comboBoxNumChannels.SelectedIndex != 0)
        {
          checkedListBoxWaveforms.Items.Add (descr);
        }
      }
    }

    #endregion
    #region event handlers

    private void ButtonSelectAllClick (object sender, EventArgs e)
    {
      if (checkedListBoxWaveforms.Enabled)
      {
        for (int i = 0; i < checkedListBoxWaveforms.Items.Count; i++)
        {
          checkedListBoxWaveforms.SetItemChecked (i, true);
        }
      }
      for (int i = 0; i < checkedListBoxMultichannelWfms.Items.Count; i++)
      {
        checkedListBoxMultichannelWfms.SetItemChecked (i, true);
      }
    }

    private void ButtonClearSelectedClick (object sender, EventArgs e)
    {
      if (checkedListBoxWaveforms.Enabled)
      {
        for (int i = 0; i < checkedListBoxWaveforms.Items.Count; i++)
        {
          checkedListBoxWaveforms.SetItemChecked (i, false);
        }
      }
      for (int i = 0; i < checkedListBoxMultichannelWfms.Items.Count; i++)
      {
        checkedListBoxMultichannelWfms.SetItemChecked (i, false);
      }
    }

    private void ButtonBrowseClick (object sender, EventArgs e)
    {
        // Starts the folder dialog at the current folder only if that folder exists.
        if (textBoxOutputFolder.Text.Length > 0 &&
            Directory.Exists (textBoxOutputFolder.Text))
        {
            folderBrowserDialog1.SelectedPath = textBoxOutputFolder.Text;
        }

      if (folderBrowserDialog1.ShowDialog (this) == DialogResult.OK)
      {
        textBoxOutputFolder.Text = folderBrowserDialog1.SelectedPath;
      }
    }

    private void ButtonGenerateWaveformsClick (object sender, EventArgs e)
    {
      if (textBoxOutputFolder.Text.Length > 0 &&
          Directory.Exists (textBoxOutputFolder.Text))
      {
        List<Program.WaveformDescr> selected = new List<Program.WaveformDescr> ();

        // The general list's checks count only while the list is enabled, which is at 2 channels
        // or fewer.
        if (checkedListBoxWaveforms.Enabled)
        {
          foreach (var wave in checkedListBoxWaveforms.CheckedItems)
          {
            selected.Add ((Program.WaveformDescr)wave);
          }
        }

        foreach (var wave in checkedListBoxMultichannelWfms.CheckedItems)
        {
          selected.Add ((Program.WaveformDescr)wave);
        }

        // The combo texts are parsed back to ints, and the using block disposes the dialog once
        // its modal run ends.
        using (ProgressDialog dialog = new ProgressDialog (selected.ToArray (),
                                                        Int32.Parse (comboBoxSampleRate.Text),
                                                        BitDepth,
                                                        Int32.Parse (comboBoxNumChannels.Text),
                                                        textBoxOutputFolder.Text))
        {
          dialog.ShowDialog (this);
        }
        if (!fileBrowseButton.Enabled)
        {
          fileBrowseButton.Enabled = true;
        }
      }
      else
      {
        MessageBox.Show (this, Properties.Resources.InvalidOutputFolder,
                         Properties.Resources.InvalidFolderTitle,
                         MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Falls back to 24 bits if no bit-depth radio button is checked.
    /// </summary>
    private int BitDepth
    {
      get
      {
        if (radioButton32bit.Checked)
        {
          return 32;
        }
        else if (radioButton24Bit.Checked)
        {
          return 24;
        }
        else if (radioButton20bit.Checked)
        {
          return 20;
        }
        else if (radioButton16Bit.Checked)
        {
          return 16;
        }
        return 24;
      }
    }

    /// <summary>
    /// ItemCheck fires before the check state changes, so CheckedItems still includes the item
    /// being unchecked. With two items checked and one being cleared, the count is 2, which is
    /// greater than 1, so the button stays enabled.
    /// </summary>
    private void CheckedListBoxWaveformsItemCheck (object sender, ItemCheckEventArgs e)
    {
      if (e.NewValue == CheckState.Checked)
      {
        buttonGenerateWaveforms.Enabled = true;
      }
      else
      {
        if (checkedListBoxMultichannelWfms.CheckedItems.Count >= 1 && checkedListBoxWaveforms.Enabled ||
            checkedListBoxWaveforms.CheckedItems.Count > 1)
        {
          buttonGenerateWaveforms.Enabled = true;
        }
        else
        {
          buttonGenerateWaveforms.Enabled = false;
        }
      }
    }

    private void CheckedListBoxMultichannelWfmsItemCheck (object sender, ItemCheckEventArgs e)
    {
      if (e.NewValue == CheckState.Checked)
      {
        buttonGenerateWaveforms.Enabled = true;
      }
      else
      {
        // Same before-change rule: a count greater than 1 means another multichannel item stays
        // checked after this one clears.
        if (checkedListBoxMultichannelWfms.CheckedItems.Count > 1 ||
            (checkedListBoxWaveforms.CheckedItems.Count >= 1 && checkedListBoxWaveforms.Enabled))
        {
          buttonGenerateWaveforms.Enabled = true;
        }
        else
        {
          buttonGenerateWaveforms.Enabled = false;
        }
      }
    }

    private void ButtonCloseClick (object sender, EventArgs e)
    {
      Close ();
    }

    private void comboBoxNumChannels_SelectedIndexChanged (object sender, EventArgs e)
    {
      EnableCrosstalk ();
      // Above 2 channels only the multichannel list feeds generation, so the button depends on its
      // checks alone.
      if (Int32.Parse (comboBoxNumChannels.Text) > 2)
      {
        checkedListBoxWaveforms.Enabled = false;
        buttonGenerateWaveforms.Enabled = checkedListBoxMultichannelWfms.CheckedItems.Count > 0;
      }
      else
      {
        checkedListBoxWaveforms.Enabled = true;
        buttonGenerateWaveforms.Enabled = checkedListBoxWaveforms.CheckedItems.Count > 0 ||
                                checkedListBoxMultichannelWfms.CheckedItems.Count > 0;
      }
    }

    private void fileBrowseButton_Click (object sender, EventArgs e)
    {
      if (textBoxOutputFolder.Text.Length > 0 &&
          Directory.Exists (textBoxOutputFolder.Text))
      {
        // Opens the output folder through the shell.
        System.Diagnostics.Process.Start (textBoxOutputFolder.Text);
      }
    }

    #endregion
  }
}
