/*
 * Drives the main window and the progress dialog as a user would, reading their private control
 * fields by reflection and clicking buttons with PerformClick. Tests show the form, set combo
 * boxes, radio buttons, ticks and the output folder, then check the files written into a
 * TempFolder or the form's state afterwards. Message boxes and the folder browser are modal, so
 * WhileModal arms a timer before the click that opens them. The timer's handler answers or closes
 * that window from inside the modal loop, and the test reads what it recorded once the click
 * returns.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WfmGeneration.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Reads a private instance field of the object's actual type by name; a wrong name makes
        /// GetField return null, so the call fails with a NullReferenceException rather than a
        /// readable assertion.
        /// </summary>
        private static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Ticks the item whose DisplayName matches; with no match FindIndex gives -1 and
        /// SetItemChecked throws.
        /// </summary>
        private static void Tick(CheckedListBox list, string displayName)
        {
            list.SetItemChecked(list.Items.Cast<Program.WaveformDescr>().ToList().FindIndex(d => d.DisplayName == displayName), true);
        }

        /// <summary>
        /// Runs <paramref name="action"/> on the first window besides the form once one is open (a modal one).
        /// </summary>
        private static void WhileModal(Form form, Action<Form> action)
        {
            // A Windows Forms timer raises Tick on the UI thread only while a message loop pumps,
            // which includes the loop a modal window runs. Polling every 100 ms, the handler stops
            // the timer before calling the action, so the action runs once.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The first open form other than the given one is taken to be the modal window.
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                if (modal != null)
                {
                    timer.Stop();
                    action(modal);
                }
            };
            timer.Start();
        }

        [Fact]
        public void Start_ShowsListsDefaultsAndTextsWithoutOverlap()
        {
            using (var form = new MainForm())
            {
                form.Show();
                // At start-up, with one channel, the list holds every waveform except the
                // Crosstalk ones; the Channels test shows those appear at 2 channels.
                Assert.Equal(Program.Waveforms.Where(d => !d.BaseName.Contains("Crosstalk")),
                             Get<CheckedListBox>(form, "checkedListBoxWaveforms").Items.Cast<Program.WaveformDescr>());
                Assert.Equal(new[] { "Channel ID Multichannel" },
                             Get<CheckedListBox>(form, "checkedListBoxMultichannelWfms").Items.Cast<object>().Select(d => d.ToString()));
                var sampleRate = Get<ComboBox>(form, "comboBoxSampleRate");
                Assert.Equal(Program.SampleRates, sampleRate.Items.Cast<int>());
                // The defaults are 48 kHz, one channel, 24 bits and the user's documents folder,
                // with Generate and Open Folder both disabled.
                Assert.Equal(48000, sampleRate.SelectedItem);
                var channels = Get<ComboBox>(form, "comboBoxNumChannels");
                Assert.Equal(Enumerable.Range(1, 16), channels.Items.Cast<int>());
                Assert.Equal(1, channels.SelectedItem);
                Assert.True(Get<RadioButton>(form, "radioButton24Bit").Checked);
                Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Get<TextBox>(form, "textBoxOutputFolder").Text);
                Assert.False(Get<Button>(form, "buttonGenerateWaveforms").Enabled);
                Assert.False(Get<Button>(form, "fileBrowseButton").Enabled);

                Assert.Equal("Waveform Generation", form.Text);
                Assert.Equal(new[] { "Browse...", "Generate", "Close", "Select All", "Clear Selected", "Open Folder" },
                             new[] { "buttonBrowse", "buttonGenerateWaveforms", "buttonClose", "buttonSelectAll", "buttonClearSelected", "fileBrowseButton" }
                                 .Select(name => Get<Button>(form, name).Text));
                Control[] controls = form.Controls.Cast<Control>().ToArray();
                // There must be exactly 24 top-level controls, each inside the client area and
                // none overlapping another; a failing control is reported by its name.
                Assert.Equal(24, controls.Length);
                foreach (Control c in controls)
                {
                    Assert.True(form.ClientRectangle.Contains(c.Bounds), c.Name);
                    Assert.DoesNotContain(controls, other => other != c && other.Bounds.IntersectsWith(c.Bounds));
                }
            }
        }

        [Fact]
        public void Generate_WritesTheTickedWaveformThroughTheProgressDialog()
        {
            using (var folder = new TempFolder())
            using (var form = new MainForm())
            {
                form.Show();
                // With 8 kHz, 16 bits and 2 channels, the file name follows
                // BaseName_{kHz}k.{bits}_{channels}.wav, here Channel_ID_2_8k.16_2.wav.
                Get<ComboBox>(form, "comboBoxSampleRate").SelectedItem = 8000;
                Get<RadioButton>(form, "radioButton16Bit").Checked = true;
                Get<ComboBox>(form, "comboBoxNumChannels").SelectedItem = 2;
                Tick(Get<CheckedListBox>(form, "checkedListBoxWaveforms"), "Channel ID");
                Get<TextBox>(form, "textBoxOutputFolder").Text = Path.Combine(folder.Path, "out");
                Directory.CreateDirectory(Path.Combine(folder.Path, "out"));

                // The assertions right after the click expect generation through the progress
                // dialog to have finished by the time PerformClick returns.
                Get<Button>(form, "buttonGenerateWaveforms").PerformClick();

                string file = Path.Combine(folder.Path, "out", "Channel_ID_2_8k.16_2.wav");
                // Only the ticked waveform is written, and it is 14 s long at 8000 Hz.
                Assert.Equal(new[] { file }, Directory.GetFiles(Path.Combine(folder.Path, "out")));
                Assert.Equal(14 * 8000, Wav.Read(file, 2, 8000, 16)[0].Length);
                // Open Folder becomes enabled once files have been written.
                Assert.True(Get<Button>(form, "fileBrowseButton").Enabled);
            }
        }

        [Fact]
        public void Cancel_StopsAfterTheWaveformBeingWritten()
        {
            using (var folder = new TempFolder())
            {
                // Three waveforms at 8 kHz, 16 bits and one channel; cancelling at the first
                // progress report must leave only the first file.
                var wfms = new[] { "Level_sweep", "Channel_ID_2", "Polarity" }
                    .Select(name => Program.Waveforms.Single(d => d.BaseName == name)).ToArray();
                using (var dialog = new ProgressDialog(wfms, 8000, 16, 1, folder.Path))
                {
                    // The handler runs at the first progress report, while Level Sweep is the
                    // waveform being written. Clicking Cancel there lets that file finish but
                    // stops the other two.
                    Get<BackgroundWorker>(dialog, "backgroundWorker1").ProgressChanged += (s, e) =>
                    {
                        Get<Button>(dialog, "buttonCancel").PerformClick();
                        Assert.Equal("Generating: Level Sweep", Get<Label>(dialog, "labelProgress").Text);
                    };
                    dialog.ShowDialog();
                }
                Assert.Equal(new[] { "Level_sweep_8k.16_1.wav" }, Directory.GetFiles(folder.Path).Select(Path.GetFileName));
            }
        }

        [Fact]
        public void Generate_WhenAFileCannotBeWritten_ShowsTheError()
        {
            using (var folder = new TempFolder())
            {
                // A folder with exactly the output file's name makes writing that file fail.
                Directory.CreateDirectory(Path.Combine(folder.Path, "Channel_ID_2_8k.16_1.wav"));
                var wfms = new[] { Program.Waveforms.Single(d => d.BaseName == "Channel_ID_2") };
                using (var dialog = new ProgressDialog(wfms, 8000, 16, 1, folder.Path))
                {
                    string title = null;
                    // Records the error box's title and closes the box so that ShowDialog can
                    // return.
                    WhileModal(dialog, box => { title = box.Text; box.Close(); });
                    dialog.ShowDialog();
                    Assert.Equal("Creating .WAV Files", title);
                }
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("missing")]
        public void Generate_WithEmptyOrMissingFolder_ShowsTheErrorAndWritesNothing(string outputFolder)
        {
            using (var folder = new TempFolder())
            using (var form = new MainForm())
            {
                form.Show();
                Tick(Get<CheckedListBox>(form, "checkedListBoxWaveforms"), "Channel ID");
                // An empty text and a relative name that does not exist in the current temp folder
                // are both rejected.
                Get<TextBox>(form, "textBoxOutputFolder").Text = outputFolder;
                string title = null;
                WhileModal(form, box => { title = box.Text; box.Close(); });

                Get<Button>(form, "buttonGenerateWaveforms").PerformClick();

                Assert.Equal("Invalid Output Folder", title);
                // Nothing was created, not even the missing folder, and Open Folder stays
                // disabled.
                Assert.Empty(Directory.GetFileSystemEntries(folder.Path));
                Assert.False(Get<Button>(form, "fileBrowseButton").Enabled);
            }
        }

        [Fact]
        public void SelectAllAndClear_TickBothListsAndEnableGenerateOnlyWhileTicked()
        {
            using (var form = new MainForm())
            {
                form.Show();
                var lists = new[] { Get<CheckedListBox>(form, "checkedListBoxWaveforms"), Get<CheckedListBox>(form, "checkedListBoxMultichannelWfms") };
                var generate = Get<Button>(form, "buttonGenerateWaveforms");

                Get<Button>(form, "buttonSelectAll").PerformClick();
                Assert.All(lists, list => Assert.Equal(list.Items.Count, list.CheckedItems.Count));
                Assert.True(generate.Enabled);

                Get<Button>(form, "buttonClearSelected").PerformClick();
                Assert.All(lists, list => Assert.Empty(list.CheckedItems));
                Assert.False(generate.Enabled);

                // Generate follows whether any item in either list is ticked. It stays on while
                // the first list keeps its tick after the second loses its own, and goes off only
                // when no ticks remain.
                lists[1].SetItemChecked(0, true);
                lists[0].SetItemChecked(0, true);
                lists[1].SetItemChecked(0, false);
                Assert.True(generate.Enabled);
                lists[0].SetItemChecked(0, false);
                Assert.False(generate.Enabled);
            }
        }

        [Fact]
        public void Channels_CrosstalkFromTwoAndOnlyTheMultichannelListAboveTwo()
        {
            using (var folder = new TempFolder())
            using (var form = new MainForm())
            {
                form.Show();
                var channels = Get<ComboBox>(form, "comboBoxNumChannels");
                var waveforms = Get<CheckedListBox>(form, "checkedListBoxWaveforms");
                var generate = Get<Button>(form, "buttonGenerateWaveforms");
                Func<int> crosstalk = () => waveforms.Items.Cast<Program.WaveformDescr>().Count(d => d.BaseName.Contains("Crosstalk"));
                Assert.Equal(0, crosstalk());
                Tick(waveforms, "Reference Level (-6 dB)");
                // Switching to 2 channels adds six Crosstalk entries. Generate stays disabled
                // although Reference Level had been ticked, so the change drops the earlier tick.
                channels.SelectedItem = 2;
                Assert.Equal(6, crosstalk());
                Assert.True(waveforms.Enabled);
                Assert.False(generate.Enabled);

                // Above two channels the first list is disabled. Its tick, set here in code,
                // produces no file, and only the multichannel list is used.
                channels.SelectedItem = 3;
                Assert.False(waveforms.Enabled);
                Assert.False(generate.Enabled);
                Tick(waveforms, "Channel ID");
                Get<CheckedListBox>(form, "checkedListBoxMultichannelWfms").SetItemChecked(0, true);
                Get<ComboBox>(form, "comboBoxSampleRate").SelectedItem = 8000;
                Get<RadioButton>(form, "radioButton16Bit").Checked = true;
                Get<TextBox>(form, "textBoxOutputFolder").Text = folder.Path;

                generate.PerformClick();

                // Only the multichannel file is written, with _3 for its three channels; channel
                // index 2 holds 30 s × 8000 = 240000 samples.
                string file = Path.Combine(folder.Path, "Channel_ID_MultiChannel_8k.16_3.wav");
                Assert.Equal(new[] { file }, Directory.GetFiles(folder.Path));
                Assert.Equal(30 * 8000, Wav.Read(file, 3, 8000, 16)[2].Length);
            }
        }

        [Fact]
        public void Browse_PutsTheChosenFolderIntoTheOutputFolder()
        {
            using (var folder = new TempFolder())
            using (var form = new MainForm())
            {
                form.Show();
                string chosen = Directory.CreateDirectory(Path.Combine(folder.Path, "chosen")).FullName;
                // The dialog component is fetched so the handler can read its preselected path and
                // set the choice before pressing OK.
                var dialog = Get<FolderBrowserDialog>(form, "folderBrowserDialog1");
                Get<TextBox>(form, "textBoxOutputFolder").Text = folder.Path;
                string preselected = null;
                WhileModal(form, box =>
                {
                    preselected = dialog.SelectedPath;
                    dialog.SelectedPath = chosen;
                    // Pressing OK gives Browse an OK result, so it copies the chosen path into the
                    // text box.
                    box.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                });

                Get<Button>(form, "buttonBrowse").PerformClick();

                // Browse starts from the folder already in the text box.
                Assert.Equal(folder.Path, preselected);
                Assert.Equal(chosen, Get<TextBox>(form, "textBoxOutputFolder").Text);
            }
        }

        [Fact]
        public void Close_ClosesTheWindow()
        {
            // Not in a using block, because Close on a shown, non-modal form disposes it, which is
            // what the test asserts.
            var form = new MainForm();
            form.Show();
            Get<Button>(form, "buttonClose").PerformClick();
            Assert.True(form.IsDisposed);
        }
    }
}
