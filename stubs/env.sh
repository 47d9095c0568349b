# Source this file (". stubs/env.sh") to put the stand-ins in place for Barcoder, the add-in
# host and the tests: it generates the placeholder barcode fonts and builds the user32 stand-in
# into stubs/out (neither is committed), then points fontconfig and Mono at them.
_stubs="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
_out="$_stubs/out"
mkdir -p "$_out"
[ -f "$_out/fonts/fonts.conf" ] || /usr/bin/python3 "$_stubs/fonts/make-fonts.py" "$_out/fonts" > /dev/null
[ -f "$_out/libuser32.dll.so" ] || cc -shared -fPIC -o "$_out/libuser32.dll.so" "$_stubs/user32/user32.c"
export FONTCONFIG_FILE="$_out/fonts/fonts.conf"
export LD_LIBRARY_PATH="$_out${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export MONO_IOMAP=all
unset _stubs _out
