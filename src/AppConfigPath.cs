/*
 * Computes the configuration folder once and caches it: getInstance builds the shared instance on
 * its first call and runs createPath, and getPath returns the stored string.
 */
using System;
using System.IO;
using System.Windows.Forms;

public class AppConfigPath : System.IDisposable
{
	private string m_Path;

	private static AppConfigPath m_AppPathInstance = null;

	public AppConfigPath()
	{

	}

	public static AppConfigPath getInstance()
	{
		if (m_AppPathInstance == null)
		{
			m_AppPathInstance = new AppConfigPath();
			m_AppPathInstance.createPath();
		}
		return m_AppPathInstance;
	}

	public string getPath()
	{
		return m_Path;
	}

	private void createPath()
	{
		string executablePath = Application.ExecutablePath;
		this.m_Path = executablePath.Substring(0, executablePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
		if (!System.IO.File.Exists(this.m_Path + "UML-Transformation.ini"))
		{
			// Without the ini beside the executable, C:\app\bin\x.exe gives
			// C:\app\bin\..\..\AppConfig\, which still ends in a separator.
			this.m_Path = this.m_Path + Path.Combine("..", "..", "AppConfig") + Path.DirectorySeparatorChar;
		}
	}

	protected virtual void Dispose(bool disposing)
	{
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
}
