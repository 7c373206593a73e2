using System;
using System.Windows.Forms;

/// <summary>
/// Start of UML-Transformation: opens the main window, with the model named by the first argument if one is given.
/// </summary>
public static class Program
{
	[STAThread]
	public static void Main(string[] args)
	{
		Application.EnableVisualStyles();
		Application.Run(new Hauptfenster(args.Length > 0 ? args[0] : null));
	}
}
