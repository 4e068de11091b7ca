/*
 * Checks the MX_Xtream screens against a unit at one address. Each test edits controls and fires
 * the named handler. It then clears or reverses the edited controls and calls Screens.Reload, so a
 * passing check shows the value came back from the unit rather than staying in the control.
 * StandIn.Start on the same address gives the counters and files held on the unit side.
 */
using System.Linq;
using System.Windows.Forms;
using MXFramework;
using MXMessageClasses;
using MXMessageClasses.DataPacks;
using Xunit;

namespace MXWatcher.Tests
{
    /// <summary>
    /// The MX_Xtream screens that MX1_2_UI builds for a stand-in MX_Xtream unit.
    /// </summary>
    public class MX_Xtream_ScreenTests
    {
        /// <summary>
        /// One address serves every test, both for connecting and for reaching StandIn.Start's
        /// restart counter and mux file.
        /// </summary>
        private const string Address = "127.0.0.26";

        private static MXUnit Unit()
        {
            WorkFolder.Create();
            return StandIn.Connected(Address, "MX_Xtream");
        }

        private static T Screen<T>() where T : Control
        {
            return Screens.Of<T>(Unit());
        }

        /// <summary>
        /// Picks item Index of a combo box and gives back its text.
        /// </summary>
        private static string Chosen(ComboBox Box, int Index)
        {
            // Setting the index first makes Text the chosen item's text, which the tests keep to
            // compare after a reload.
            Box.SelectedIndex = Index;
            return Box.Text;
        }

        [Fact]
        public void GeneralDecodingAppliesTheFourTsOutputsAndGenlock()
        {
            MX_Xtream_GeneralDecoding Form = Screen<MX_Xtream_GeneralDecoding>();
            Screens.Reload(Form);
            ComboBox Out4 = Dialog.Field<ComboBox>(Form, "ASIOut4ComboBox");
            // Output 4 takes item 1 and output 3 item 0, and the two must differ, so the apply
            // carries distinct sources for the two outputs.
            string Source = Chosen(Out4, 1);
            Assert.NotEqual(Source, Chosen(Dialog.Field<ComboBox>(Form, "ASIOut3ComboBox"), 0));
            Dialog.Field<ComboBox>(Form, "GenlockModeComboBox").SelectedIndex = 1;
            Dialog.Field<TextBox>(Form, "GenlockXOffsetTextBox").Text = "20";
            Dialog.Click(Form, "ApplyButton_Click");
            // Output 4 is cleared and the X offset zeroed, so only the unit's stored values can
            // refill them on reload.
            Out4.Text = "";
            Dialog.Field<TextBox>(Form, "GenlockXOffsetTextBox").Text = "0";
            Screens.Reload(Form);
            Assert.Equal(Source, Out4.Text);
            Assert.Equal("20", Screens.Text(Form, "GenlockXOffsetTextBox"));
        }

        [Fact]
        public void CamsApplyTheirInputAndRestart()
        {
            // The reset click on CAM 2 must raise CamRestarts of this object by exactly one.
            MXUnitStandIn.Unit StandInUnit = StandIn.Start(Address, "MX_Xtream");
            MX_Xtream_CAMForm Form = Screen<MX_Xtream_CAMForm>();
            Screens.Reload(Form);
            ComboBox Input = Dialog.Field<ComboBox>(Form, "CAM2InputComboBox");
            string Source = Chosen(Input, 1);
            Dialog.Click(Form, "CAM2ApplyButton_Click");
            Input.Text = "";
            Screens.Reload(Form);
            Assert.Equal(Source, Input.Text);
            int Restarts = StandInUnit.CamRestarts;
            Dialog.Click(Form, "CAM2ResetButton_Click");
            Assert.Equal(Restarts + 1, StandInUnit.CamRestarts);

            // A unit whose CAM slot 1 is not configured still shows slot 2.
            MXUnit Slot2Only = new MXUnit("Slot2Only", Address);
            // ConnectionInits fills the new unit's data packs; slot 1's CAMCfg flag is then
            // cleared, and the form built afterwards must still load the CAM 2 input applied
            // above.
            Slot2Only.ConnectionInits();
            ((MX1_2_ConfigDataPack)Slot2Only.SaveToConfigDataPack()).CAMCfg[0] = false;
            MX_Xtream_CAMForm Only2 = new MX_Xtream_CAMForm(Slot2Only, null);
            Screens.Reload(Only2);
            Assert.Equal(Source, Dialog.Field<ComboBox>(Only2, "CAM2InputComboBox").Text);
        }

        [Fact]
        public void McdAddsThePickedStreamsToACamAndAppliesThem()
        {
            MX_Xtream_MCDForm Form = Screen<MX_Xtream_MCDForm>();
            Screens.Reload(Form);
            // After apply and reload, the third CAM must list one more service, at index Count,
            // with id 103.
            Dialog.Click(Form, "Cam3_Click");
            ListView Services = Dialog.Field<ListView>(Form, "ServiceList");
            int Count = Services.Items.Count;
            Screens.PickStreams(2, 0);
            Dialog.Click(Form, "AddElement_Click");
            Dialog.Click(Form, "ApplyButton_Click");
            Screens.Reload(Form);
            Dialog.Click(Form, "Cam3_Click");
            Assert.Equal(Count + 1, Services.Items.Count);
            Assert.Equal("103", Services.Items[Count].Text);
        }

        [Fact]
        public void McdBissAppliesTheDescramblerInputAndTheBissOfTheDecoderService()
        {
            MX_Xtream_MCDBISSForm Form = Screen<MX_Xtream_MCDBISSForm>();
            Screens.Reload(Form);
            ListView Services = Dialog.Field<ListView>(Form, "BISSServicesListView");
            // Row 0 is selected so the double click opens MX1_2_BISSForm for it; the answer sets
            // BISS combo index 1 and the key text, then presses SetButton.
            Services.Items[0].Selected = true;
            Dialog.Answer<MX1_2_BISSForm>(f =>
            {
                Dialog.Field<ComboBox>(f, "BISSComboBox").SelectedIndex = 1;
                Dialog.Field<TextBox>(f, "BISSTextBox").Text = "A1B2C3D4E5F6";
            }, "SetButton");
            Dialog.Click(Form, "BISSServicesListView_DoubleClick");
            ComboBox Input = Dialog.Field<ComboBox>(Form, "InputComboBox");
            string Source = Chosen(Input, 1);
            Dialog.Click(Form, "ApplyButton_Click");
            Input.Text = "";
            Screens.Reload(Form);
            Assert.Equal(Source, Input.Text);
            // The second column of row 0 must read BISS-1 after the reload, so the BISS choice was
            // sent along with the input.
            Assert.Equal("BISS-1", Services.Items[0].SubItems[1].Text);
        }

        [Fact]
        public void IpOutputAppliesItsEnabledState()
        {
            // Skip 1 takes the second MX1_2_IpOutputForm among the tabs.
            MX1_2_IpOutputForm Form = Screens.Of<MX1_2_IpOutputForm>(Unit(), 1);
            Screens.Reload(Form);
            CheckBox Enabled = Dialog.Field<CheckBox>(Form, "IpOutputEnabledCheckBox");
            // State is the opposite of what the unit reported, so the check passes only if the
            // apply changed the unit.
            bool State = !Enabled.Checked;
            Enabled.Checked = State;
            Dialog.Click(Form, "ApplyButton_Click");
            Enabled.Checked = !State;
            Screens.Reload(Form);
            Assert.Equal(State, Enabled.Checked);
        }

        [Fact]
        public void MuxShowsTheUnitsMuxFileAndPostsTheConfiguredServices()
        {
            MXUnit ForUnit = Unit();
            MX_Xtream_MUXForm Form = Screen<MX_Xtream_MUXForm>();
            // With no Reload, the form already shows ASI 1 and service 201 for MUX1, which it
            // loaded when it was built.
            Assert.Equal("ASI 1", Screens.Text(Form, "Input1ComboBox"));
            Assert.Equal(new object[] { "201" }, Dialog.Field<ListBox>(Form, "MUX1Services").Items.Cast<object>().ToArray());

            // The answer picks input row 0 and selects and checks service row 1 before OK; the
            // apply must then leave a mux.xml containing new="102" on the unit side.
            Dialog.Answer<MX_Xtream_MUXServicesForm>(f =>
            {
                Dialog.Field<ComboBox>(f, "InputComboBox").SelectedIndex = 0;
                ListView FromInput = Dialog.Field<ListView>(f, "ServicesFromInput");
                FromInput.Items[1].Selected = true;
                FromInput.Items[1].Checked = true;
            }, "OKButton");
            Dialog.Click(Form, "MUX2ConfigureButton_Click");
            Dialog.Click(Form, "ApplyButton_Click");
            Assert.Contains("new=\"102\"", StandIn.Start(Address, "MX_Xtream").GetFile("mux.xml"));

            // Reconnecting the same unit and building a new form must show 102 under MUX2, while
            // MUX1 keeps 201.
            ForUnit.ConnectionInits();
            MX_Xtream_MUXForm Reconnected = new MX_Xtream_MUXForm(ForUnit, null);
            Assert.Equal(new object[] { "102" }, Dialog.Field<ListBox>(Reconnected, "MUX2Services").Items.Cast<object>().ToArray());
            Assert.Equal(new object[] { "201" }, Dialog.Field<ListBox>(Reconnected, "MUX1Services").Items.Cast<object>().ToArray());
        }
    }
}
