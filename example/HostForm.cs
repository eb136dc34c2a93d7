/*
 * Builds a window that hosts the SimCtrl control next to three panels and a Simulator menu, and
 * wires each menu item to one simulator action. AddItem records every item against its action, so
 * StateChanged events coming back from SimCtrl can set that item's Enabled and Checked marks. The
 * session follows a fixed order: InitSimulator gets the panel handles, StartSimulator runs next
 * and UpdateActions refreshes the menu, all on Load. ShutDownSimulator runs when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SimCtrlLib;
using VSPlugins;

// The example host: plays the host environment's part for the SimCtrl plug-in, and no more.
public class HostForm : Form
{
	private SimCtrl simCtrl = new SimCtrl();
	private Panel skin = NewPanel("Skin", DockStyle.Fill);
	private Panel props = NewPanel("Properties", DockStyle.Right);
	private Panel output = NewPanel("Output", DockStyle.Bottom);
	private MenuStrip menu = new MenuStrip();
	private ToolStripMenuItem simulatorMenu = new ToolStripMenuItem("&Simulator");
	/// <summary>
	/// Filled only by AddItem; the StateChanged handler looks actions up here and ignores any
	/// action that has no menu item.
	/// </summary>
	private Dictionary<VSAction, ToolStripMenuItem> items = new Dictionary<VSAction, ToolStripMenuItem>();

	public HostForm()
	{
		Text = "SimCtrl example host";
		Width = 900;
		Height = 650;
		simCtrl.Dock = DockStyle.Left;
		// The Fill panel is first in the collection, so WinForms docks it last and it takes
		// whatever space is left after the menu, SimCtrl, output and properties panels have
		// docked.
		Controls.AddRange(new Control[] { skin, props, output, simCtrl, menu });
		menu.Items.Add(simulatorMenu);

		// The action is triggered only when the dialog returns OK, with the chosen file name as
		// its argument; a cancelled dialog does nothing.
		AddItem("&Load Device...", VSAction.eActionSimulatorLoadDevice).Click += delegate
		{
			OpenFileDialog dialog = new OpenFileDialog();
			if (dialog.ShowDialog(this) == DialogResult.OK)
				simCtrl.TriggerAction(VSAction.eActionSimulatorLoadDevice, dialog.FileName);
		};
		AddItem("&Applet Directory...", VSAction.eActionSimulatorChangeAppletDir).Click += delegate
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			if (dialog.ShowDialog(this) == DialogResult.OK)
				simCtrl.TriggerAction(VSAction.eActionSimulatorChangeAppletDir, dialog.SelectedPath);
		};
		// View toggles need no argument, so null is passed.
		AddItem("Output &Window", VSAction.eActionSimulatorViewOutputWindow).Click += delegate
		{
			simCtrl.TriggerAction(VSAction.eActionSimulatorViewOutputWindow, null);
		};
		AddItem("Output &Properties", VSAction.eActionSimulatorViewOutputProperties).Click += delegate
		{
			simCtrl.TriggerAction(VSAction.eActionSimulatorViewOutputProperties, null);
		};

		// A state of eButtonStateOn maps to true; any other state clears Enabled or Checked.
		simCtrl.StateChanged += delegate(object sender, StateChangedEventArgs e)
		{
			ToolStripMenuItem item;
			if (items.TryGetValue(e.vsAction, out item))
			{
				item.Enabled = e.bsEnabled == VSButtonState.eButtonStateOn;
				item.Checked = e.bsChecked == VSButtonState.eButtonStateOn;
			}
		};
		// The handles are read on Load. InitSimulator must come before StartSimulator, which fails
		// without it.
		Load += delegate
		{
			simCtrl.InitSimulator(skin.Handle, props.Handle, output.Handle);
			simCtrl.StartSimulator();
			simCtrl.UpdateActions();
		};
		FormClosed += delegate { simCtrl.ShutDownSimulator(); };
	}

	/// <summary>
	/// Returns the item so the caller can attach its Click handler. Registering the same action
	/// twice keeps only the later item in the map.
	/// </summary>
	private ToolStripMenuItem AddItem(string text, VSAction vsAction)
	{
		ToolStripMenuItem item = new ToolStripMenuItem(text);
		simulatorMenu.DropDownItems.Add(item);
		items[vsAction] = item;
		return item;
	}

	/// <summary>
	/// Static, because it is called from field initializers, which cannot use the instance. The
	/// label shows the panel's role.
	/// </summary>
	private static Panel NewPanel(string name, DockStyle dock)
	{
		Panel panel = new Panel();
		panel.Dock = dock;
		panel.BorderStyle = BorderStyle.FixedSingle;
		panel.Controls.Add(new Label() { Text = name });
		return panel;
	}

	/// <summary>
	/// The single-threaded apartment is required for the file and folder dialogs the menu opens.
	/// </summary>
	[STAThread]
	public static void Main()
	{
		Application.Run(new HostForm());
	}
}
