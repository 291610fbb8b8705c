/*
 * Runs as a hidden tray form that prepares the installed server at startup and then hands control
 * to the settings form. On load it tries to start the local SQL Server service, refuses a second
 * copy from the same folder, creates working folders, unpacks any update archives waiting in
 * UpDateFile with the bundled 7z.exe, and restores Web.config and the data config from template
 * copies when needed. FrmLoad then reads and decrypts the SQL settings, builds the shared
 * connection strings, writes them into Web.config through SetWebConfig and fills the shared
 * PubClass values. The PubClass.exit flag decides whether closing the form ends the program or
 * only hides it to the tray, so the exit handlers set it before calling Application.Exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CalmeVik.PubClass;
using Maticsoft.DBUtility;
using CalmeVik;
using WlgjBLL = LanvaTro;
namespace CalmeVik
{
	/// <summary>
	/// Tray host form that stays minimized and hidden while its two menus open the other forms.
	/// Calling Close on it only hides it unless PubClass.PubClass.exit is true; see
	/// Sevice_FormClosing.
	/// </summary>
	public class Sevice : Form
	{
		/// <summary>
		/// Copied from PubClass.PubClass.port when the form is built and written back to it in
		/// FrmLoad; ports() searches netstat output for this value.
		/// </summary>
		private int port = PubClass.PubClass.port;

		public NotifyIcon notifyIcon1;

		private ContextMenuStrip contextMenuStrip1;

		private ToolStripMenuItem 注销ToolStripMenuItem;

		private ToolStripMenuItem toolStripMenuItem4;

		private ToolStripMenuItem toolStripMenuItem2;

		private ToolStripMenuItem 退出ToolStripMenuItem;

		private MenuStrip menuStrip1;

		private ToolStripMenuItem 设置ToolStripMenuItem;

		private ToolStripMenuItem 控制中心ToolStripMenuItem1;

		private ToolStripMenuItem 数据库设置ToolStripMenuItem1;

		private ToolStripMenuItem 权限管理ToolStripMenuItem1;

		private ToolStripMenuItem 注销系统ToolStripMenuItem;

		private ToolStripMenuItem toolStripMenuItem3;

		private ToolStripMenuItem toolStripMenuItem1;

		private ToolStripMenuItem 退出ToolStripMenuItem1;

		private ToolStripMenuItem toolStripMenuItem5;

		private ToolStripMenuItem toolStripMenuItem6;

		private ToolStripMenuItem toolStripMenuItem7;

		private ToolStripMenuItem toolStripMenuItem8;

		private ToolStripMenuItem toolStripMenuItem9;

		/// <summary>
		/// SQL connection settings filled by FrmLoad from the SqlSource section. Server, user and
		/// password hold the decrypted text whenever decryption yields something non-blank.
		/// </summary>
		private string SqlServer = "";

		private string SqlUser = "";

		private string SqlPwd = "";

		private string EditionName = "";

		private string SqlDbs = "";

		private string ifopt = "";

		/// <summary>
		/// Designer container that owns the tray icon and context menu, so disposing it removes the
		/// icon from the tray.
		/// </summary>
		private IContainer components = null;

		public Sevice()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs once when the form loads. The order matters: the folders, update packages and
		/// Web.config must be in place before FrmLoad rewrites Web.config and connects, and the
		/// tray menu is enabled last.
		/// </summary>
		private void Sevice_Load(object sender, EventArgs e)
		{
			// Makes relative paths resolve against the executable's folder even when the program
			// is started with another working folder, for example from a shortcut.
			Environment.CurrentDirectory = Application.StartupPath;
			ServiceController serviceController = new ServiceController("MSSQLSERVER");
			// Starts MSSQLSERVER only when the service is installed and not running. If Start
			// throws, the UI thread is blocked for 120000 ms, two minutes, giving the service time
			// before FrmLoad tries to connect.
			if (InstallData.ExistSqlServerService() && !InstallData.IsServiceControllerStart(serviceController))
			{
				try
				{
					serviceController.Start();
				}
				catch
				{
					notifyIcon1.ShowBalloonTip(120, PubClass.PubClass.SystemName + "温馨提示您", "系统正在检测SqlServer是否开启.请稍等...", ToolTipIcon.Info);
					Thread.Sleep(120000);
				}
			}
			PubClass.PubClass.RunAddress = Application.StartupPath;
			notifyIcon1.Text = PubClass.PubClass.SystemName + "服务器";
			notifyIcon1.Visible = true;
			// The form hides itself, leaving only the tray icon visible.
			Hide();

			// Counts processes named CalmeVik whose executable is this folder's CalmeVik.exe. The
			// running instance counts itself, so a count of 2 means one other copy started from
			// the same folder; copies installed elsewhere have a different path and pass.
			Process[] processes = Process.GetProcesses();
			short num = 0;
			foreach (Process process in processes)
			{
				if (process.ProcessName == "CalmeVik" && process.MainModule.FileName == PubClass.PubClass.RunAddress + "\\CalmeVik.exe")
				{
					num += 1;
				}
			}
			if (num == 2)
			{
				MessageBox.Show("同一目录下不支持多开，如需开启多个服务器，请分开安装！", "提示！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				PubClass.PubClass.exit = true;
				Environment.Exit(0);
			}
			// Creates the SystemConfig, UserData and UserConfig folders under the startup folder
			// when they are missing.
			if (!InstallData.Boo_DirExist(Application.StartupPath + "\\SystemConfig"))
			{
				Directory.CreateDirectory(Application.StartupPath + "\\SystemConfig");
			}
			if (!InstallData.Boo_DirExist(Application.StartupPath + "\\UserData"))
			{
				Directory.CreateDirectory(Application.StartupPath + "\\UserData");
			}
			if (!InstallData.Boo_DirExist(Application.StartupPath + "\\UserConfig"))
			{
				Directory.CreateDirectory(Application.StartupPath + "\\UserConfig");
			}
			// When the Bangwoba folder is absent, bangwoba.zip is unpacked into it and a desktop
			// shortcut to its UserClient.exe is written. Extraction is started without waiting for
			// it, and any exception in this block, such as a missing 7z.exe, is ignored so startup
			// goes on.
			if (!InstallData.Boo_DirExist(Application.StartupPath + "\\Bangwoba"))
			{
				try
				{
					Process process2 = new Process();
					process2.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
					process2.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
					// 7-Zip switches: x extracts with full paths, -y answers yes to every prompt,
					// -aos skips files that already exist, and -o sets the output folder. Paths
					// are quoted so spaces in the install path survive.
					process2.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\bangwoba.zip\"  -y  -aos -o\"" + Application.StartupPath + "\\Bangwoba\"";
					process2.Start();
					string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
					// Creates the Windows Script Host shell object by CLSID to write a desktop
					// .lnk file. It exists on Windows only; elsewhere (Mono) creating it aborts the
					// runtime, so no shortcut is written there.
					if (Environment.OSVersion.Platform != PlatformID.Win32NT) throw new PlatformNotSupportedException("WScript.Shell");
					Type typeFromCLSID = Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"));
					dynamic shell = Activator.CreateInstance(typeFromCLSID);

					dynamic shortcut = shell.CreateShortcut(folderPath + "\\帮我吧.lnk");

					shortcut.TargetPath = Application.StartupPath + "\\Bangwoba\\UserClient.exe";
					shortcut.WorkingDirectory = Application.StartupPath + "\\Bangwoba\\";
					// A shortcut WindowStyle of 1 opens the target in a normal window.
					shortcut.WindowStyle = 1;
					shortcut.Description = "帮我吧";
					shortcut.Save();
				}
				catch
				{
				}
			}
			try
			{
				try
				{
					string path = PubClass.PubClass.RunAddress;
					// The pattern has no wildcard, so it matches only a file literally named
					// .aspx; when there is none, every file in the startup folder whose extension
					// is aspx is deleted. Errors here are ignored.
					if (Directory.GetFiles(path, ".aspx").Length == 0)
					{
						DirectoryInfo directoryInfo = new DirectoryInfo(path);
						foreach (FileInfo fileInfo in directoryInfo.GetFiles())
						{
							// Takes the text after the last dot. For Default.aspx, LastIndexOf
							// gives 7 and the length is 12, so Substring(8, 4) yields aspx. A name
							// with no dot gives -1, so the whole name is compared.
							string left = fileInfo.Name.Substring(fileInfo.Name.LastIndexOf(".") + 1, fileInfo.Name.Length - fileInfo.Name.LastIndexOf(".") - 1);
							if ("aspx" == left)
							{
								fileInfo.Delete();
							}
						}
					}
				}
				catch
				{
				}
				// Each folder package follows the same steps: empty the target folder, files first
				// and then subfolders recursively, or create it; extract the archive into it; wait
				// for 7z.exe to finish; then delete the archive so it is applied only once. A
				// failure before that delete leaves the archive in place, so the next start tries
				// again.
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\UpDateFile\\BootStrap.zip"))
				{
					try
					{
						string text = Application.StartupPath + "\\BootStrap";
						if (Directory.Exists(text.Trim()))
						{
							string[] directories2 = Directory.GetDirectories(text.Trim());
							string[] files6 = Directory.GetFiles(text.Trim());
							string[] array4 = files6;
							for (int i = 0; i < array4.Length; i++)
							{
								File.Delete(array4[i]);
							}
							string[] array5 = directories2;
							for (int i = 0; i < array5.Length; i++)
							{
								Directory.Delete(array5[i], recursive: true);
							}
						}
						else
						{
							Directory.CreateDirectory(text);
						}
						Process process3 = new Process();
						process3.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						process3.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
						process3.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\UpDateFile\\BootStrap.zip\"  -y  -aos -o\"" + text + "\"";
						process3.Start();
						// Waiting ensures 7z.exe has finished with the archive before it is
						// deleted on the next line.
						process3.WaitForExit();
						File.Delete(Application.StartupPath + "\\UpDateFile\\BootStrap.zip");
					}
					catch
					{
					}
				}
				// The Content, icon, SqlProcedure, Scripts and Views packages below repeat the
				// BootStrap steps, each for the startup subfolder of the same name.
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\UpDateFile\\Content.zip"))
				{
					try
					{
						string text2 = Application.StartupPath + "\\Content";
						if (Directory.Exists(text2.Trim()))
						{
							string[] directories3 = Directory.GetDirectories(text2.Trim());
							string[] files8 = Directory.GetFiles(text2.Trim());
							string[] array8 = files8;
							for (int j = 0; j < array8.Length; j++)
							{
								File.Delete(array8[j]);
							}
							string[] array9 = directories3;
							for (int j = 0; j < array9.Length; j++)
							{
								Directory.Delete(array9[j], recursive: true);
							}
						}
						else
						{
							Directory.CreateDirectory(text2);
						}
						Process process4 = new Process();
						process4.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						process4.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
						process4.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\UpDateFile\\Content.zip\"  -y  -aos -o\"" + text2 + "\"";
						process4.Start();
						process4.WaitForExit();
						File.Delete(Application.StartupPath + "\\UpDateFile\\Content.zip");
					}
					catch
					{
					}
				}
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\UpDateFile\\icon.zip"))
				{
					try
					{
						string text3 = Application.StartupPath + "\\icon";
						if (Directory.Exists(text3.Trim()))
						{
							string[] directories4 = Directory.GetDirectories(text3.Trim());
							string[] files10 = Directory.GetFiles(text3.Trim());
							string[] array12 = files10;
							for (int j = 0; j < array12.Length; j++)
							{
								File.Delete(array12[j]);
							}
							string[] array13 = directories4;
							for (int j = 0; j < array13.Length; j++)
							{
								Directory.Delete(array13[j], recursive: true);
							}
						}
						else
						{
							Directory.CreateDirectory(text3);
						}
						Process process5 = new Process();
						process5.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						process5.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
						process5.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\UpDateFile\\icon.zip\"  -y  -aos -o\"" + text3 + "\"";
						process5.Start();
						process5.WaitForExit();
						File.Delete(Application.StartupPath + "\\UpDateFile\\icon.zip");
					}
					catch
					{
					}
				}
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\UpDateFile\\SqlProcedure.zip"))
				{
					try
					{
						string text4 = Application.StartupPath + "\\SqlProcedure";
						if (Directory.Exists(text4.Trim()))
						{
							string[] directories5 = Directory.GetDirectories(text4.Trim());
							string[] files12 = Directory.GetFiles(text4.Trim());
							string[] array16 = files12;
							for (int j = 0; j < array16.Length; j++)
							{
								File.Delete(array16[j]);
							}
							string[] array17 = directories5;
							for (int j = 0; j < array17.Length; j++)
							{
								Directory.Delete(array17[j], recursive: true);
							}
						}
						else
						{
							Directory.CreateDirectory(text4);
						}
						Process process6 = new Process();
						process6.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						process6.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
						process6.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\UpDateFile\\SqlProcedure.zip\"  -y  -aos -o\"" + text4 + "\"";
						process6.Start();
						process6.WaitForExit();
						File.Delete(Application.StartupPath + "\\UpDateFile\\SqlProcedure.zip");
					}
					catch
					{
					}
				}
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\UpDateFile\\Scripts.zip"))
				{
					try
					{
						string text5 = Application.StartupPath + "\\Scripts";
						if (Directory.Exists(text5.Trim()))
						{
							string[] directories6 = Directory.GetDirectories(text5.Trim());
							string[] files14 = Directory.GetFiles(text5.Trim());
							string[] array20 = files14;
							for (int j = 0; j < array20.Length; j++)
							{
								File.Delete(array20[j]);
							}
							string[] array21 = directories6;
							for (int j = 0; j < array21.Length; j++)
							{
								Directory.Delete(array21[j], recursive: true);
							}
						}
						else
						{
							Directory.CreateDirectory(text5);
						}
						Process process7 = new Process();
						process7.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						process7.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
						process7.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\UpDateFile\\Scripts.zip\"  -y  -aos -o\"" + text5 + "\"";
						process7.Start();
						process7.WaitForExit();
						File.Delete(Application.StartupPath + "\\UpDateFile\\Scripts.zip");
					}
					catch
					{
					}
				}
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\UpDateFile\\Views.zip"))
				{
					try
					{
						string text6 = Application.StartupPath + "\\Views";
						if (Directory.Exists(text6.Trim()))
						{
							string[] directories7 = Directory.GetDirectories(text6.Trim());
							string[] files16 = Directory.GetFiles(text6.Trim());
							string[] array24 = files16;
							for (int j = 0; j < array24.Length; j++)
							{
								File.Delete(array24[j]);
							}
							string[] array25 = directories7;
							for (int j = 0; j < array25.Length; j++)
							{
								Directory.Delete(array25[j], recursive: true);
							}
						}
						else
						{
							Directory.CreateDirectory(text6);
						}
						Process process8 = new Process();
						process8.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						process8.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
						process8.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\UpDateFile\\Views.zip\"  -y  -aos -o\"" + text6 + "\"";
						process8.Start();
						process8.WaitForExit();
						File.Delete(Application.StartupPath + "\\UpDateFile\\Views.zip");
					}
					catch
					{
					}
				}
				// Single-file packages extract into the startup folder itself. The old file is
				// deleted first because -aos would otherwise skip it and keep the previous
				// version. The Global, Handler1, packages, ReadImages, TableCSVS_API and Web
				// packages below follow the same pattern.
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\UpDateFile\\AndroidWebSevice.zip"))
				{
					try
					{
						File.Delete(Application.StartupPath + "\\AndroidWebSevice.asmx");
						Process process9 = new Process();
						process9.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						process9.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
						process9.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\UpDateFile\\AndroidWebSevice.zip\"  -y  -aos -o\"" + Application.StartupPath + "\"";
						process9.Start();
						process9.WaitForExit();
						File.Delete(Application.StartupPath + "\\UpDateFile\\AndroidWebSevice.zip");
					}
					catch
					{
					}
				}
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\UpDateFile\\Global.zip"))
				{
					try
					{
						File.Delete(Application.StartupPath + "\\Global.asax");
						Process process10 = new Process();
						process10.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						process10.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
						process10.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\UpDateFile\\Global.zip\"  -y  -aos -o\"" + Application.StartupPath + "\"";
						process10.Start();
						process10.WaitForExit();
						File.Delete(Application.StartupPath + "\\UpDateFile\\Global.zip");
					}
					catch
					{
					}
				}
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\UpDateFile\\Handler1.zip"))
				{
					try
					{
						File.Delete(Application.StartupPath + "\\Handler1.ashx");
						Process process11 = new Process();
						process11.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						process11.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
						process11.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\UpDateFile\\Handler1.zip\"  -y  -aos -o\"" + Application.StartupPath + "\"";
						process11.Start();
						process11.WaitForExit();
						File.Delete(Application.StartupPath + "\\UpDateFile\\Handler1.zip");
					}
					catch
					{
					}
				}
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\UpDateFile\\packages.zip"))
				{
					try
					{
						File.Delete(Application.StartupPath + "\\packages.config");
						Process process12 = new Process();
						process12.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						process12.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
						process12.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\UpDateFile\\packages.zip\"  -y  -aos -o\"" + Application.StartupPath + "\"";
						process12.Start();
						process12.WaitForExit();
						File.Delete(Application.StartupPath + "\\UpDateFile\\packages.zip");
					}
					catch
					{
					}
				}
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\UpDateFile\\ReadImages.zip"))
				{
					try
					{
						File.Delete(Application.StartupPath + "\\ReadImages.ashx");
						Process process13 = new Process();
						process13.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						process13.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
						process13.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\UpDateFile\\ReadImages.zip\"  -y  -aos -o\"" + Application.StartupPath + "\"";
						process13.Start();
						process13.WaitForExit();
						File.Delete(Application.StartupPath + "\\UpDateFile\\ReadImages.zip");
					}
					catch
					{
					}
				}
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\UpDateFile\\TableCSVS_API.zip"))
				{
					try
					{
						File.Delete(Application.StartupPath + "\\TableCSVS_API.asmx");
						Process process14 = new Process();
						process14.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						process14.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
						process14.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\UpDateFile\\TableCSVS_API.zip\"  -y  -aos -o\"" + Application.StartupPath + "\"";
						process14.Start();
						process14.WaitForExit();
						File.Delete(Application.StartupPath + "\\UpDateFile\\TableCSVS_API.zip");
					}
					catch
					{
					}
				}
				// Web.zip replaces Web.config; the check further down then validates whatever
				// Web.config results from it.
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\UpDateFile\\Web.zip"))
				{
					try
					{
						File.Delete(Application.StartupPath + "\\Web.config");
						Process process15 = new Process();
						process15.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
						process15.StartInfo.FileName = Application.StartupPath + "\\7z.exe";
						process15.StartInfo.Arguments = " x \"" + Application.StartupPath + "\\UpDateFile\\Web.zip\"  -y  -aos -o\"" + Application.StartupPath + "\"";
						process15.Start();
						process15.WaitForExit();
						File.Delete(Application.StartupPath + "\\UpDateFile\\Web.zip");
					}
					catch
					{
					}
				}
				// Restores the data config from its template when missing. File.Copy throws when
				// the template itself is missing, which reaches the outer catch and ends the
				// program.
				if (!InstallData.Boo_FileExist(Application.StartupPath + "\\SystemConfig\\DataCfgXml.DB"))
				{
					File.Copy(Application.StartupPath + "\\SystemConfig\\DataCfgXml_Space.DB", Application.StartupPath + "\\SystemConfig\\DataCfgXml.DB");
				}
				if (InstallData.Boo_FileExist(Application.StartupPath + "\\Web.config"))
				{
					bool flag = true;
					string text7 = AppDomain.CurrentDomain.BaseDirectory + "\\Web.config";
					XmlDocument xmlDocument = new XmlDocument();
					try
					{
						xmlDocument.Load(text7);
					}
					catch
					{
						MessageBox.Show("配置文件写入失败,请检查！");
						PubClass.PubClass.exit = true;
						Application.Exit();
					}
					XmlNode documentElement = xmlDocument.DocumentElement;
					XmlNodeList xmlNodeList = documentElement.SelectNodes("appSettings/add");
					// Each appSettings add element is checked through its first attribute, the
					// key.
					foreach (XmlNode xmlNode in xmlNodeList)
					{
						XmlAttributeCollection attributes = xmlNode.Attributes;
						// A Web.config with no appSettings entry whose first attribute is
						// "RALMEVELVersion" is treated as foreign or outdated and is replaced by the
						// template below.
						if (attributes[0].Value == "RALMEVELVersion")
						{
							flag = false;
							break;
						}
					}
					xmlDocument.Clone();
					if (flag)
					{
						File.Copy(Application.StartupPath + "\\SystemConfig\\Web_Space.config", Application.StartupPath + "\\Web.config", overwrite: true);
					}
				}
				else
				{
					// With no Web.config at all, the template is copied without overwrite; a
					// missing template throws into the outer catch.
					File.Copy(Application.StartupPath + "\\SystemConfig\\Web_Space.config", Application.StartupPath + "\\Web.config");
				}
			}
			catch
			{
				// Any failure in the file preparation above that is not caught locally shows the
				// reinstall message and ends the process at once, without setting
				// PubClass.PubClass.exit.
				MessageBox.Show("系统文件丢失！请重新安装软件！", "提示！", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Environment.Exit(0);
			}
			// FrmLoad runs only after the files above are ready, because it rewrites Web.config
			// and relies on the config files in place.
			FrmLoad();
			contextMenuStrip1.Enabled = true;
		}

		/// <summary>
		/// Loads the SQL settings, publishes them through DbHelperSQL, DbHelperSQLite and PubClass,
		/// updates Web.config, checks the server connection and opens the settings form. A failure
		/// reading the settings or a connection the user does not fix ends the process; a
		/// connection fixed in the dialog returns early, skipping the rest; other exceptions in the
		/// second stage are swallowed.
		/// </summary>
		public void FrmLoad()
		{
			try
			{
				SqlServer = PubClass.PubXml.GetXml("ServerIp", "SqlSource");
				SqlUser = PubClass.PubXml.GetXml("SqlUser", "SqlSource");
				SqlPwd = PubClass.PubXml.GetXml("SqlPwd", "SqlSource");
				// Each stored value is run through Decrypt with the SQL key; a null or whitespace
				// result keeps the stored text unchanged, otherwise the decrypted text replaces
				// it.
				string text = DESEncryptHelper.Decrypt(SqlServer, PubClass.PubClass.DES_Key_SqlConn);
				SqlServer = (string.IsNullOrWhiteSpace(text) ? SqlServer : text);
				string text2 = DESEncryptHelper.Decrypt(SqlUser, PubClass.PubClass.DES_Key_SqlConn);
				SqlUser = (string.IsNullOrWhiteSpace(text2) ? SqlUser : text2);
				string text3 = DESEncryptHelper.Decrypt(SqlPwd, PubClass.PubClass.DES_Key_SqlConn);
				SqlPwd = (string.IsNullOrWhiteSpace(text3) ? SqlPwd : text3);
				EditionName = PubClass.PubXml.GetXml("Edition", "SqlSource");
				SqlDbs = PubClass.PubXml.GetXml("SqlDataBase", "SqlSource");
				ifopt = PubClass.PubXml.GetXml("ifopt", "SqlSource");
				PubClass.PubClass.IfOptZT = "true";
				PubClass.PubClass.SqlServer = SqlServer;
				try
				{
					// NotifyIcon.Text throws when the text is longer than its limit, so this empty
					// catch keeps a long server or database name from aborting the load.
					notifyIcon1.Text = "服务器:" + PubClass.PubClass.SqlServer + "\r\n对接数据库:" + PubClass.PubClass.SqlDbs + "\r\n端口:" + PubClass.PubClass.port;
				}
				catch
				{
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("连接 配置文件 数据库失败！,请检查后再运行程序！" + ex.Message, "提示！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				PubClass.PubClass.exit = true;
				Environment.Exit(0);
			}
			try
			{
				// Three strings are built from the same server, user and password: one on the
				// master database, one on the configured database, and one with no database. The
				// local SQLite store points at SystemConfig\AppDataModel.DB.
				DbHelperSQL.connectionStringtext = "server=" + SqlServer + ";database=master;uid=" + SqlUser + ";pwd=" + SqlPwd + " ";
				DbHelperSQL.connectionString = "server=" + SqlServer + ";database=" + SqlDbs + ";uid=" + SqlUser + ";pwd=" + SqlPwd + " ";
				string strsqltest = "server=" + SqlServer + ";uid=" + SqlUser + ";pwd=" + SqlPwd + " ";
				DbHelperSQLite.connectionString = "Data Source=" + PubClass.PubClass.RunAddress + "\\SystemConfig\\AppDataModel.DB";
				try
				{
					// Argument order matters: the string without a database becomes the
					// ConnectionString entry, and the master string becomes the ConnectionTest
					// entry, both encrypted inside SetWebConfig.
					SetWebConfig(strsqltest, EditionName, DbHelperSQL.connectionStringtext);
				}
				catch
				{
					MessageBox.Show("配置网站接口时设置连接失败,请提交反馈，谢谢!");
					PubClass.PubClass.exit = true;
					Application.Exit();
				}
				WlgjBLL.Install install = new WlgjBLL.Install();
				// When IsOpen reports no connection, the settings dialog is shown modally. If it
				// reports closeok, FrmLoad returns without the startup steps below; otherwise the
				// process exits.
				if (!install.IsOpen())
				{
					MessageBox.Show("连接SQL服务器失败,请重新设置数据库连接!原因:SQL数据库服务可能没有在运行!", "提示！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					Frm_SetIntercalate frm_SetIntercalate = new Frm_SetIntercalate();
					frm_SetIntercalate.ShowDialog();
					if (frm_SetIntercalate.closeok)
					{
						return;
					}
					MessageBox.Show("请先设置数据库，谢谢。程序即将退出！");
					PubClass.PubClass.exit = true;
					Environment.Exit(0);
				}
				// Shared values are filled only when still empty, so values already set in
				// PubClass win over the ones read here.
				if (PubClass.PubClass.SqlDbs.Length == 0)
				{
					PubClass.PubClass.SqlDbs = SqlDbs;
				}
				if (PubClass.PubClass.EditionName.Length == 0)
				{
					PubClass.PubClass.EditionName = EditionName;
				}
				if (PubClass.PubClass.SqlUser.Length == 0)
				{
					PubClass.PubClass.SqlUser = SqlUser;
				}
				if (PubClass.PubClass.SqlServer.Length == 0)
				{
					PubClass.PubClass.SqlServer = SqlServer;
				}
				if (PubClass.PubClass.SqlPwd.Length == 0)
				{
					PubClass.PubClass.SqlPwd = SqlPwd;
				}
				// Writes the port captured at construction back to the shared value.
				PubClass.PubClass.port = port;
				PubClass.PubClass.SqliteFileData = Application.StartupPath + "\\DB\\Belrator.db";
				// After the running balloon, the UI thread sleeps 5000 ms, then shows the starting
				// balloon and opens the settings form with the current server, user, password and
				// port before hiding this form again.
				start();
				Thread.Sleep(5000);
				notifyIcon1.ShowBalloonTip(3, PubClass.PubClass.SystemName + "温馨提示您", "系统正在启动中.请稍等...", ToolTipIcon.Info);
				Frm_SetIntercalate frm_SetIntercalate2 = new Frm_SetIntercalate(PubClass.PubClass.SqlServer, PubClass.PubClass.SqlUser, PubClass.PubClass.SqlPwd, PubClass.PubClass.port);
				frm_SetIntercalate2.Show();
				Hide();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Shows the running balloon tip; if that throws, it reports the error, sets the exit flag
		/// so the form can really close, and asks the application to exit.
		/// </summary>
		private void start()
		{
			try
			{
				notifyIcon1.ShowBalloonTip(3, PubClass.PubClass.SystemName + "温馨提示您", "系统正在运行中。。。\n右键单击图标可选择相应功能！", ToolTipIcon.Info);
			}
			catch (Exception ex)
			{
				MessageBox.Show("系统发生致命问题，需要关闭！错误代码：" + ex.ToString() ?? "");
				PubClass.PubClass.exit = true;
				Application.Exit();
			}
		}

		/// <summary>
		/// Runs netstat -a -n without a window, reads all of its output and looks for the port
		/// number as text anywhere in the lowercase output, showing a warning when it is found.
		/// </summary>
		private void ports()
		{
			Process process = new Process();
			process.StartInfo = new ProcessStartInfo("netstat", "-a -n");
			process.StartInfo.CreateNoWindow = true;
			process.StartInfo.UseShellExecute = false;
			process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			process.StartInfo.RedirectStandardOutput = true;
			process.Start();
			string text = process.StandardOutput.ReadToEnd().ToLower();
			if (text.IndexOf(port.ToString()) >= 0)
			{
				MessageBox.Show("系统检测到" + PubClass.PubClass.SystemName + "端口号" + port + "端口被占用，请修改！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				process.Close();
			}
		}

		/// <summary>
		/// Updates the appSettings entries of the Web.config in the base directory and saves it,
		/// returning true after a successful save and false, after a message, when loading or
		/// saving fails. Each add element is read as key in its first attribute and value in its
		/// second.
		/// </summary>
		public static bool SetWebConfig(string strsql, string version, string strsqltest)
		{
			string text = AppDomain.CurrentDomain.BaseDirectory + "\\Web.config";
			string value = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "\\DB\\";
			XmlDocument xmlDocument = new XmlDocument();
			try
			{
				xmlDocument.Load(text);
			}
			catch
			{
				MessageBox.Show("配置文件写入失败,请稍后再试！");
				return false;
			}
			XmlNode documentElement = xmlDocument.DocumentElement;
			XmlNodeList xmlNodeList = documentElement.SelectNodes("appSettings/add");
			try
			{
				// GyVersion is added under appSettings when missing, or its second attribute is
				// updated, with SerVer and SerEdition joined by a tilde, so 3.2 and Pro give
				// 3.2~Pro. Errors here, such as no appSettings node, are ignored and the rest
				// still runs.
				XmlNode xmlNode = xmlDocument.SelectSingleNode("//appSettings/add[@key='GyVersion']");
				if (xmlNode == null)
				{
					XmlElement xmlElement = xmlDocument.CreateElement("add");
					xmlElement.SetAttribute("key", "GyVersion");
					xmlElement.SetAttribute("value", PubClass.PubClass.SerVer + "~" + PubClass.PubClass.SerEdition);
					XmlNode xmlNode2 = xmlDocument.SelectSingleNode("//appSettings");
					xmlNode2.AppendChild(xmlElement);
				}
				else
				{
					xmlNode.Attributes[1].Value = PubClass.PubClass.SerVer + "~" + PubClass.PubClass.SerEdition;
				}
			}
			catch (Exception)
			{
			}
			strsqltest = DESEncryptHelper.Encrypt(strsqltest, PubClass.PubClass.DES_Key_SqlConn);
			foreach (XmlNode item in xmlNodeList)
			{
				XmlAttributeCollection attributes = item.Attributes;
				if (attributes[0].Value == "ConnectionString")
				{
					// The ConnectionString entry receives the first argument encrypted with the
					// same key used for the stored SQL settings. ConnectionTest below receives the
					// third argument encrypted the same way.
					strsql = DESEncryptHelper.Encrypt(strsql, PubClass.PubClass.DES_Key_SqlConn);
					// Values are assigned only when they differ; the document is saved below
					// either way.
					if (attributes[1].Value != strsql)
					{
						attributes[1].Value = strsql;
					}
				}
				if (attributes[0].Value == "MdVersion" && attributes[1].Value != version)
				{
					attributes[1].Value = version;
				}
				// SqliteFileData gets Data Source= followed by the DB folder of the base
				// directory, ending in a backslash.
				if (attributes[0].Value == "SqliteFileData" && attributes[1].Value != value)
				{
					attributes[1].Value = value;
				}
				if (attributes[0].Value == "ConnectionTest" && attributes[1].Value != strsqltest)
				{
					attributes[1].Value = strsqltest;
				}
			}
			try
			{
				xmlDocument.Save(text);
				return true;
			}
			catch
			{
				MessageBox.Show("配置文件写入失败,请稍后再试！");
				return false;
			}
		}

		/// <summary>
		/// While PubClass.PubClass.exit is false, every close request is cancelled and the form is
		/// only hidden, keeping the tray icon alive. Exit paths must set the flag first or
		/// Application.Exit cannot close this form.
		/// </summary>
		private void Sevice_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!PubClass.PubClass.exit)
			{
				e.Cancel = true;
				Hide();
				notifyIcon1.Visible = true;
			}
		}

		private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
		}

		/// <summary>
		/// Opens the main form; Close then only hides this form, since the exit flag is normally
		/// false.
		/// </summary>
		private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			FrmMain frmMain = new FrmMain();
			frmMain.Show();
			Close();
		}

		private void toolStripMenuItem5_Click(object sender, EventArgs e)
		{
			FrmMain frmMain = new FrmMain();
			frmMain.Show();
			Close();
		}

		/// <summary>
		/// After confirmation, sets the exit flag so FormClosing lets the form close, then ends the
		/// message loop.
		/// </summary>
		private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (MessageBox.Show("请问确定要退出程序吗？", PubClass.PubClass.SystemName + "提示您", MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.OK)
				{
					try
					{
						PubClass.PubClass.exit = true;
					}
					catch
					{
					}
					Application.Exit();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Clears the login user, password and admin flag held in PubClass, then hides this form
		/// through Close.
		/// </summary>
		private void 注销ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			PubClass.PubClass.LoginUser = string.Empty;
			PubClass.PubClass.LoginPwd = string.Empty;
			PubClass.PubClass.admin = false;
			Close();
		}

		/// <summary>
		/// Close only hides this form here, after which the registration form is shown.
		/// </summary>
		private void toolStripMenuItem4_Click(object sender, EventArgs e)
		{
			Frm_Register frm_Register = new Frm_Register();
			Close();
			frm_Register.Show();
		}

		/// <summary>
		/// Opens Help.chm from the run folder with its associated viewer; a missing file or viewer
		/// is ignored.
		/// </summary>
		private void toolStripMenuItem2_Click(object sender, EventArgs e)
		{
			try
			{
				Process.Start(PubClass.PubClass.RunAddress + "\\Help.chm");
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same as the tray exit, but Environment.Exit also ends the process even if other forms or
		/// threads would keep it running.
		/// </summary>
		private void 退出ToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			try
			{
				if (MessageBox.Show("请问确定要退出程序吗？", PubClass.PubClass.SystemName + "提示您", MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.OK)
				{
					try
					{
						PubClass.PubClass.exit = true;
					}
					catch
					{
					}
					Application.Exit();
					Environment.Exit(0);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// The Settings menu items reuse the tray menu handlers, so both menus act alike.
		/// </summary>
		private void toolStripMenuItem3_Click(object sender, EventArgs e)
		{
			toolStripMenuItem4_Click(sender, e);
		}

		private void 数据库设置ToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			toolStripMenuItem7_Click(sender, e);
		}

		private void 控制中心ToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			toolStripMenuItem5_Click(sender, e);
		}

		private void 权限管理ToolStripMenuItem1_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Reads and decrypts the SQL server, user and password the same way FrmLoad does, then
		/// opens the settings form with port 0 and hides this form.
		/// </summary>
		private void toolStripMenuItem7_Click(object sender, EventArgs e)
		{
			string xml = PubClass.PubXml.GetXml("ServerIp", "SqlSource");
			string xml2 = PubClass.PubXml.GetXml("SqlUser", "SqlSource");
			string xml3 = PubClass.PubXml.GetXml("SqlPwd", "SqlSource");
			string text = DESEncryptHelper.Decrypt(xml, PubClass.PubClass.DES_Key_SqlConn);
			xml = (string.IsNullOrWhiteSpace(text) ? xml : text);
			string text2 = DESEncryptHelper.Decrypt(xml2, PubClass.PubClass.DES_Key_SqlConn);
			xml2 = (string.IsNullOrWhiteSpace(text2) ? xml2 : text2);
			string text3 = DESEncryptHelper.Decrypt(xml3, PubClass.PubClass.DES_Key_SqlConn);
			xml3 = (string.IsNullOrWhiteSpace(text3) ? xml3 : text3);
			Frm_SetIntercalate frm_SetIntercalate = new Frm_SetIntercalate(xml, xml2, xml3, 0);
			frm_SetIntercalate.Show();
			Hide();
		}

		/// <summary>
		/// Close only hides this form, after which the about form is shown.
		/// </summary>
		private void toolStripMenuItem9_Click(object sender, EventArgs e)
		{
			Frm_about frm_about = new Frm_about();
			Close();
			frm_about.Show();
		}

		/// <summary>
		/// Disposes the designer container, which owns the tray icon and context menu, before the
		/// base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the tray icon with its context menu and a Settings menu strip whose items share
		/// click handlers with the tray menu. The form starts minimized, and FormClosing and Load
		/// are wired here to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Sevice));
			notifyIcon1 = new NotifyIcon(components);
			contextMenuStrip1 = new ContextMenuStrip(components);
			toolStripMenuItem5 = new ToolStripMenuItem();
			toolStripMenuItem7 = new ToolStripMenuItem();
			注销ToolStripMenuItem = new ToolStripMenuItem();
			toolStripMenuItem4 = new ToolStripMenuItem();
			toolStripMenuItem2 = new ToolStripMenuItem();
			退出ToolStripMenuItem = new ToolStripMenuItem();
			menuStrip1 = new MenuStrip();
			设置ToolStripMenuItem = new ToolStripMenuItem();
			控制中心ToolStripMenuItem1 = new ToolStripMenuItem();
			数据库设置ToolStripMenuItem1 = new ToolStripMenuItem();
			权限管理ToolStripMenuItem1 = new ToolStripMenuItem();
			注销系统ToolStripMenuItem = new ToolStripMenuItem();
			toolStripMenuItem6 = new ToolStripMenuItem();
			toolStripMenuItem3 = new ToolStripMenuItem();
			toolStripMenuItem1 = new ToolStripMenuItem();
			toolStripMenuItem8 = new ToolStripMenuItem();
			退出ToolStripMenuItem1 = new ToolStripMenuItem();
			toolStripMenuItem9 = new ToolStripMenuItem();
			contextMenuStrip1.SuspendLayout();
			menuStrip1.SuspendLayout();
			SuspendLayout();
			notifyIcon1.ContextMenuStrip = contextMenuStrip1;
			notifyIcon1.Icon = (Icon)resources.GetObject("notifyIcon1.Icon");
			notifyIcon1.Text = "管家婆物果易";
			notifyIcon1.Visible = true;
			notifyIcon1.MouseDoubleClick += notifyIcon1_MouseDoubleClick;
			contextMenuStrip1.Items.AddRange(new ToolStripItem[] { toolStripMenuItem5, toolStripMenuItem7, 注销ToolStripMenuItem, toolStripMenuItem4, toolStripMenuItem2, toolStripMenuItem9, 退出ToolStripMenuItem });
			contextMenuStrip1.Name = "contextMenuStrip1";
			contextMenuStrip1.Size = new Size(153, 180);
			toolStripMenuItem5.Name = "toolStripMenuItem5";
			toolStripMenuItem5.Size = new Size(152, 22);
			toolStripMenuItem5.Text = "控制中心";
			toolStripMenuItem5.Click += toolStripMenuItem5_Click;
			toolStripMenuItem7.Name = "toolStripMenuItem7";
			toolStripMenuItem7.Size = new Size(152, 22);
			toolStripMenuItem7.Text = "数据库设置";
			toolStripMenuItem7.Click += toolStripMenuItem7_Click;
			注销ToolStripMenuItem.Name = "注销ToolStripMenuItem";
			注销ToolStripMenuItem.Size = new Size(152, 22);
			注销ToolStripMenuItem.Text = "注销系统";
			注销ToolStripMenuItem.Click += 注销ToolStripMenuItem_Click;
			toolStripMenuItem4.Name = "toolStripMenuItem4";
			toolStripMenuItem4.Size = new Size(152, 22);
			toolStripMenuItem4.Text = "软件注册";
			toolStripMenuItem4.Click += toolStripMenuItem4_Click;
			toolStripMenuItem2.Name = "toolStripMenuItem2";
			toolStripMenuItem2.Size = new Size(152, 22);
			toolStripMenuItem2.Text = "帮助文件";
			toolStripMenuItem2.Click += toolStripMenuItem2_Click;
			退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
			退出ToolStripMenuItem.Size = new Size(152, 22);
			退出ToolStripMenuItem.Text = "退出";
			退出ToolStripMenuItem.Click += 退出ToolStripMenuItem_Click;
			menuStrip1.Items.AddRange(new ToolStripItem[] { 设置ToolStripMenuItem });
			menuStrip1.Location = new Point(0, 0);
			menuStrip1.Name = "menuStrip1";
			menuStrip1.Size = new Size(284, 25);
			menuStrip1.TabIndex = 6;
			menuStrip1.Text = "menuStrip1";
			menuStrip1.ItemClicked += menuStrip1_ItemClicked;
			设置ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { 控制中心ToolStripMenuItem1, 数据库设置ToolStripMenuItem1, 权限管理ToolStripMenuItem1, 注销系统ToolStripMenuItem, toolStripMenuItem6, toolStripMenuItem3, toolStripMenuItem1, toolStripMenuItem8, 退出ToolStripMenuItem1 });
			设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
			设置ToolStripMenuItem.Size = new Size(44, 21);
			设置ToolStripMenuItem.Text = "设置";
			控制中心ToolStripMenuItem1.Name = "控制中心ToolStripMenuItem1";
			控制中心ToolStripMenuItem1.Size = new Size(152, 22);
			控制中心ToolStripMenuItem1.Text = "控制中心";
			控制中心ToolStripMenuItem1.Click += 控制中心ToolStripMenuItem1_Click;
			数据库设置ToolStripMenuItem1.Name = "数据库设置ToolStripMenuItem1";
			数据库设置ToolStripMenuItem1.Size = new Size(152, 22);
			数据库设置ToolStripMenuItem1.Text = "数据库设置";
			数据库设置ToolStripMenuItem1.Click += 数据库设置ToolStripMenuItem1_Click;
			权限管理ToolStripMenuItem1.Name = "权限管理ToolStripMenuItem1";
			权限管理ToolStripMenuItem1.Size = new Size(152, 22);
			权限管理ToolStripMenuItem1.Text = "权限管理";
			权限管理ToolStripMenuItem1.Click += 权限管理ToolStripMenuItem1_Click;
			注销系统ToolStripMenuItem.Name = "注销系统ToolStripMenuItem";
			注销系统ToolStripMenuItem.Size = new Size(152, 22);
			注销系统ToolStripMenuItem.Text = "注销系统";
			注销系统ToolStripMenuItem.Click += 注销ToolStripMenuItem_Click;
			toolStripMenuItem6.Name = "toolStripMenuItem6";
			toolStripMenuItem6.Size = new Size(152, 22);
			toolStripMenuItem6.Text = "注册信息";
			toolStripMenuItem3.Name = "toolStripMenuItem3";
			toolStripMenuItem3.Size = new Size(152, 22);
			toolStripMenuItem3.Text = "软件注册";
			toolStripMenuItem3.Click += toolStripMenuItem3_Click;
			toolStripMenuItem1.Name = "toolStripMenuItem1";
			toolStripMenuItem1.Size = new Size(152, 22);
			toolStripMenuItem1.Text = "帮助文件";
			toolStripMenuItem1.Click += toolStripMenuItem2_Click;
			退出ToolStripMenuItem1.Name = "退出ToolStripMenuItem1";
			退出ToolStripMenuItem1.Size = new Size(152, 22);
			退出ToolStripMenuItem1.Text = "退出";
			退出ToolStripMenuItem1.Click += 退出ToolStripMenuItem1_Click;
			toolStripMenuItem9.Name = "toolStripMenuItem9";
			toolStripMenuItem9.Size = new Size(152, 22);
			toolStripMenuItem9.Text = "关于";
			toolStripMenuItem9.Click += toolStripMenuItem9_Click;
			AutoScaleDimensions = new SizeF(6f, 12f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(284, 262);
			ContextMenuStrip = contextMenuStrip1;
			Controls.Add(menuStrip1);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Name = "Sevice";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Sevice";
			WindowState = FormWindowState.Minimized;
			FormClosing += Sevice_FormClosing;
			Load += Sevice_Load;
			contextMenuStrip1.ResumeLayout(false);
			menuStrip1.ResumeLayout(false);
			menuStrip1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}

    
}
