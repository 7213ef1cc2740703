#!/usr/bin/env bash
# Starts the program under Mono in a working directory of its own (run/), linked to the USB
# test unit stand-in: ./start.sh [MODEL] [SERIAL] (SECG and 2010003 unless given).
# ./start.sh sim starts it in simulation mode, with no unit.
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q SingleChannelECG.csproj
gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl
mkdir -p run
cd run
rm -f 'c:\DORVORIX\SECG_COMPORT.txt'
if [ "${1:-}" = sim ]; then
	# A port that does not exist: Mono would otherwise wait for ever on this machine's own port.
	printf /dev/ttyNONE > 'c:\DORVORIX\SECG_COMPORT.txt'
	exec mono ../bin/Debug/net48/SingleChannelECG.exe
fi
python3 -u ../stubs/ecg_unit.py "${1:-SECG}" "${2:-2010003}" > >(tee unit.log) &
unit=$!
trap 'kill $unit' EXIT
while [ ! -f 'c:\DORVORIX\SECG_COMPORT.txt' ]; do sleep 0.1; done
LD_PRELOAD="$PWD/../stubs/ptyshim.so" mono ../bin/Debug/net48/SingleChannelECG.exe
