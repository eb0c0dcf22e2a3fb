using System.IO;
using log4net.Config;

namespace JALVORO.MAIN
{
	/// <summary>
	/// Sets up log4net from the add-in's own configuration file. The file is named relative to the
	/// current directory, which HostApp makes the add-in's folder first.
	/// </summary>
	public static class LogConfigure
	{
		public const string LOG_CONFIG_FILE = "JALVORO.log4net.config";

		public static void Configure_4_Log()
		{
			XmlConfigurator.Configure(new FileInfo(LOG_CONFIG_FILE));
		}
	}
}
