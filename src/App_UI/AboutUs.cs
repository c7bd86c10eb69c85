/*
 * Shows a fixed-size about dialog with product, version, licence and security labels, plus a link
 * that opens a web address. A caller may set myTitle before the form loads, and the Load handler
 * copies it into the product name label. The two static helpers each try a chain of ways to launch
 * a browser. When its own chain fails, each calls the other, so one failure can pass through both.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Talranor.UI;
public class AboutUs : Form
{
	private PictureBox pictureBox1;

	private Label lbProductName;

	private Label lbVersion;

	private Label lbCopyright;

	private Label lbLuxMed;

	private LinkLabel linkLabel1;

	private LinkLabel LinkLabel2;

	private Label lab_Arith;

	private GroupBox groupBox1;

	private Label label4;

	private string _mytitle = "产品介绍";

	private IContainer components = null;

	/// <summary>
	/// Write-only, and it only takes effect if set before Load fires, because the value is read
	/// once there.
	/// </summary>
	public string myTitle
	{
		set
		{
			_mytitle = value;
		}
	}

	public AboutUs()
	{
		InitializeComponent();
	}

	private void AboutUs_Load(object sender, EventArgs e)
	{
		lbProductName.Text = _mytitle;
		lab_Arith.Text = "本系统完全自主知识产权，专业服务企业版。";
	}

	private void LinkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		// Wired to linkLabel1 in InitializeComponent, so clicking that link opens its own trimmed
		// caption as the address.
		OpenIe(linkLabel1.Text.Trim());
	}

	/// <summary>
	/// 访问网址
	/// （传入网址字符串）
	/// </summary>
	/// <param name="url"></param>
	public static void OpenIe(string url)
	{
		try
		{
			Process.Start("Explorer", url);
		}
		catch
		{
			// Reached only when starting Explorer with the address throws; the fixed paths are
			// then checked in order and the first that exists is used.
			try
			{
				if (File.Exists("C:\\Program Files (x86)\\Internet Explorer\\IEXPLORE.EXE"))
				{
					ProcessStartInfo startInfo = new ProcessStartInfo
					{
						FileName = "C:\\Program Files (x86)\\Internet Explorer\\IEXPLORE.EXE",
						Arguments = url,
						UseShellExecute = false,
						CreateNoWindow = true
					};
					Process.Start(startInfo);
				}
				else if (File.Exists("C:\\Windows\\SysWOW64\\explorer.exe"))
				{
					ProcessStartInfo startInfo2 = new ProcessStartInfo
					{
						FileName = "C:\\Windows\\SysWOW64\\explorer.exe",
						Arguments = url,
						UseShellExecute = false,
						CreateNoWindow = true
					};
					Process.Start(startInfo2);
				}
				else if (MessageBox.Show("本机可能没有安装ie浏览器，是否访问？", null, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Runs only on a Yes answer; No or Cancel ends the call without opening
					// anything.
					OpenDefaultBrowserUrl("https:\\\\cn.bing.com");
				}
			}
			catch (Exception ex2)
			{
				MessageBox.Show(ex2.Message, "超链接触发异常！");
			}
		}
	}

	/// <summary>
	/// 访问网址
	/// （传入网址字符串）
	/// </summary>
	/// <param name="url"></param>
	public static void OpenDefaultBrowserUrl(string url)
	{
		try
		{
			// The default value of this key holds the command line of the registered http handler,
			// and the executable path is cut from it.
			RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey("http\\shell\\open\\command");
			if (registryKey != null)
			{
				string text = registryKey.GetValue("").ToString();
				int num = text.IndexOf("exe", StringComparison.Ordinal);
				if (num == -1)
				{
					num = text.IndexOf("EXE", StringComparison.Ordinal);
				}
				string fileName = text.Substring(1, num + 3);
				Process process = Process.Start(fileName, url);
				// Process.Start returns null when no new process is started, so each null moves on
				// to the next, broader launch attempt.
				if (process == null)
				{
					Process process2 = Process.Start("explorer", url);
					if (process2 == null)
					{
						Process.Start(url);
					}
				}
			}
			else
			{
				Process process3 = Process.Start("C:\\Program Files (x86)\\Internet Explorer\\IEXPLORE.EXE", url);
				if (process3 == null)
				{
					Process.Start(url);
				}
			}
		}
		catch
		{
			// Any exception in this method hands the address to OpenIe.
			OpenIe(url);
		}
	}

	/// <summary>
	/// 释放资源
	/// </summary>
	/// <param name="disposing"></param>
	protected override void Dispose(bool disposing)
	{
		// The container is disposed only on an explicit Dispose, not from the finaliser.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// 初始化画面信息
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutUs));
		pictureBox1 = new PictureBox();
		lbProductName = new Label();
		lbVersion = new Label();
		lbCopyright = new Label();
		lbLuxMed = new Label();
		linkLabel1 = new LinkLabel();
		LinkLabel2 = new LinkLabel();
		lab_Arith = new Label();
		groupBox1 = new GroupBox();
		label4 = new Label();
		((ISupportInitialize)pictureBox1).BeginInit();
		groupBox1.SuspendLayout();
		SuspendLayout();
		lbProductName.AutoSize = true;
		lbProductName.Location = new Point(102, 13);
		lbProductName.Name = "lbProductName";
		lbProductName.Size = new Size(89, 12);
		lbProductName.TabIndex = 1;
		lbProductName.Text = "本系统授权给：";
		lbVersion.AutoSize = true;
		lbVersion.Location = new Point(102, 36);
		lbVersion.Name = "lbVersion";
		lbVersion.Size = new Size(251, 12);
		lbVersion.TabIndex = 2;
		lbVersion.Text = "版本：◆◆◆◆\u3000■■■■■■■■■■■■■■■■■■■■■■■■";
		lbCopyright.AutoSize = true;
		lbCopyright.Location = new Point(111, 139);
		lbCopyright.Name = "lbCopyright";
		lbCopyright.Size = new Size(125, 12);
		lbCopyright.TabIndex = 3;
		lbCopyright.Text = "授權用户：☆☆☆☆☆☆☆☆☆☆";
		lbLuxMed.AutoSize = true;
		lbLuxMed.Location = new Point(111, 163);
		lbLuxMed.Name = "lbLuxMed";
		lbLuxMed.Size = new Size(131, 12);
		lbLuxMed.TabIndex = 4;
		lbLuxMed.Text = "安全验证：●●●●●●●●●●";
		linkLabel1.AutoSize = true;
		linkLabel1.Location = new Point(111, 187);
		linkLabel1.Name = "linkLabel2";
		linkLabel1.Size = new Size(149, 12);
		linkLabel1.TabIndex = 7;
		linkLabel1.TabStop = true;
		linkLabel1.Text = "【暂不支持online访问】";
		linkLabel1.LinkClicked += LinkLabel2_LinkClicked;
		LinkLabel2.AutoSize = true;
		LinkLabel2.LinkColor = Color.Black;
		LinkLabel2.Location = new Point(111, 211);
		LinkLabel2.Name = "linkLabel1";
		LinkLabel2.Size = new Size(107, 12);
		LinkLabel2.TabIndex = 8;
		LinkLabel2.TabStop = true;
		LinkLabel2.Text = "【点击访问公司网站】";
		lab_Arith.AutoSize = true;
		lab_Arith.Location = new Point(9, 30);
		lab_Arith.Name = "lab_Arith";
		lab_Arith.Size = new Size(29, 12);
		lab_Arith.TabIndex = 355;
		lab_Arith.Text = "加密算法";
		groupBox1.Controls.Add(lab_Arith);
		groupBox1.Location = new Point(106, 65);
		groupBox1.Name = "groupBox1";
		groupBox1.Size = new Size(214, 56);
		groupBox1.TabIndex = 355;
		groupBox1.TabStop = false;
		groupBox1.Text = "软件安全技术";
		label4.AutoSize = true;
		label4.Location = new Point(27, 81);
		label4.Name = "label4";
		label4.Size = new Size(41, 12);
		label4.TabIndex = 358;
		label4.Text = "label4";
		label4.Visible = false;
		pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
		pictureBox1.InitialImage = null;
		pictureBox1.Location = new Point(17, 9);
		pictureBox1.Name = "pictureBox1";
		pictureBox1.Size = new Size(64, 64);
		pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
		pictureBox1.TabIndex = 0;
		pictureBox1.TabStop = false;
		base.AutoScaleDimensions = new SizeF(6f, 12f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new Size(358, 243);
		base.Controls.Add(label4);
		base.Controls.Add(groupBox1);
		base.Controls.Add(LinkLabel2);
		base.Controls.Add(linkLabel1);
		base.Controls.Add(lbLuxMed);
		base.Controls.Add(lbCopyright);
		base.Controls.Add(lbVersion);
		base.Controls.Add(lbProductName);
		base.Controls.Add(pictureBox1);
		base.Icon = (Icon)resources.GetObject("$this.Icon");
		base.MaximizeBox = false;
		base.Name = "AboutUs";
		base.StartPosition = FormStartPosition.CenterScreen;
		Text = "产品信息";
		base.Load += AboutUs_Load;
		groupBox1.ResumeLayout(false);
		groupBox1.PerformLayout();
		((ISupportInitialize)pictureBox1).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
}
