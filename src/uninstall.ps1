# Started by Uninstaller.exe from a temp copy: removes the shortcuts, the autostart entry and the install folder.
param([string]$InstallDir)
Start-Sleep -Seconds 2
$name = '办好事'
foreach ($f in 'Desktop', 'CommonDesktopDirectory', 'Programs', 'CommonPrograms') {
    $d = [Environment]::GetFolderPath($f)
    if ($d) { Remove-Item -LiteralPath (Join-Path $d "$name.lnk") -Force -ErrorAction SilentlyContinue }
}
foreach ($k in 'HKCU:', 'HKLM:') {
    Remove-ItemProperty -Path "$k\Software\Microsoft\Windows\CurrentVersion\Run" -Name $name -ErrorAction SilentlyContinue
}
Remove-Item -LiteralPath $InstallDir -Recurse -Force
