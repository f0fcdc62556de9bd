#!/usr/bin/env bash
# Stands in for the school's own installation: builds the sample school's database (school.sql)
# as FOLDER/SASAMS.mdb, places a blank <Emis>_Picture.bmp beside it, and writes the registry
# values that the program reads (Mono keeps that registry under the user's home, or under
# MONO_REGISTRY_PATH where it is set).
# Usage: bash stubs/sams/setup.sh FOLDER
set -euo pipefail
[ $# -eq 1 ] || { echo "usage: $0 FOLDER" >&2; exit 2; }
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$1"
dir=$(cd "$1" && pwd)
db="$dir/SASAMS.mdb"
rm -f "$db"
sqlite3 "$db" < "$here/school.sql"
emis=$(sqlite3 "$db" "SELECT Emis FROM General_Info")
script=$(mktemp --suffix=.cs)
trap 'rm -f "$script"' EXIT
cat > "$script" <<CS
new System.Drawing.Bitmap(1, 1).Save("$dir/${emis}_Picture.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\VB and VBA Program Settings\MivatiaEmis\Startup");
key.SetValue("Database", "$db");
key.SetValue("SASAMSInterfacePath", "$dir/SASAMSInterface.exe");
key.Close();
CS
csharp -r:System.Drawing "$script"
echo "$db"
