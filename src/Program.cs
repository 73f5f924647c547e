/*
 * Confirms with the user, then hands the actual removal to uninstall.ps1 run by PowerShell,
 * passing the install directory as its argument. Main copies the script to a uniquely named temp
 * file, starts it hidden and does not wait for it. IsProtectedInstallPath decides whether that
 * launch asks for elevation. Any exception ends in an error dialog.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

class Uninstaller {
    [STAThread]
    static void Main() {
        try {
            string dir = Path.GetDirectoryName(Application.ExecutablePath);
            string ps1 = Path.Combine(dir, "uninstall.ps1");
            if (!File.Exists(ps1)) {
                MessageBox.Show("找不到卸载脚本，卸载已失败。\n请手动删除安装目录。",
                    "办好事 卸载", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DialogResult r = MessageBox.Show(
                "确定要卸载 办好事 吗？\n\n卸载将删除安装目录、桌面/开始菜单快捷方式，\n并清除开机自启动设置。",
                "办好事 卸载", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (r != DialogResult.Yes) return;

            // Copy uninstall.ps1 to temp so file locks don't matter
            string tmp = Path.Combine(Path.GetTempPath(), "bhs_uninstall_" + Guid.NewGuid().ToString("N") + ".ps1");
            File.Copy(ps1, tmp, true);

            // Decide if we need UAC elevation (install in Program Files / Windows)
            bool needAdmin = IsProtectedInstallPath(dir);

            var psi = new ProcessStartInfo {
                FileName = "powershell.exe",
                Arguments = "-NoProfile -ExecutionPolicy Bypass -WindowStyle Hidden -File \"" + tmp + "\" \"" + dir + "\"",
                WorkingDirectory = Path.GetTempPath(),
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = true
            };
            // runas raises a UAC prompt and needs UseShellExecute; declining it makes
            // Process.Start throw, which lands in the catch below.
            if (needAdmin) psi.Verb = "runas";

            // Fire and forget
            Process.Start(psi);
        } catch (Exception ex) {
            MessageBox.Show("卸载启动失败: " + ex.Message, "办好事 卸载",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    static bool IsProtectedInstallPath(string dir) {
        try {
            // Example: "C:\Program Files\App\" becomes "c:\program files\app", matching "\program
            // files\"; a bare "C:\Windows" trims to "c:\windows" and matches nothing.
            string d = Path.GetFullPath(dir).TrimEnd('\\', '/').ToLowerInvariant();
            // Install candidates: %ProgramFiles%, %ProgramFiles(x86)%, C:\Windows\*
            return d.IndexOf(@"\program files\", StringComparison.Ordinal) >= 0
                || d.IndexOf(@"\program files (x86)\", StringComparison.Ordinal) >= 0
                || d.IndexOf(@"\windows\", StringComparison.Ordinal) >= 0;
        } catch {
            // An unparseable path falls back to launching without elevation.
            return false;
        }
    }
}
