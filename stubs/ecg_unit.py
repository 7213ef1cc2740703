#!/usr/bin/env python3
"""Stand-in for the single channel ECG USB test unit, a device that is not rebuilt here.

It opens a pseudo-terminal and writes its path, with no newline, into the file where the
program looks for its port (c:\\DORVORIX\\SECG_COMPORT.txt, a plain file name in the working
directory under Mono). Mono's SerialPort opens it only with ptyshim.so preloaded. It answers
the program as the unit does, asks for each next packet at the unit's pace, and prints one
line for each command it receives, decoded from its bytes. Samples are decoded with the range
last sent; a Version 4 unit reads flag 64 as the high (pacing) range.

Usage: python3 ecg_unit.py [MODEL] [SERIAL]
  MODEL  SECG (default), SEC1, SEC3 or SEC5
  SERIAL 7 digits, 2010003 by default; one starting with 4 is a Version 4 unit
"""
import os
import select
import sys
import time
import tty

PORT_FILE = "c:\\DORVORIX\\SECG_COMPORT.txt"
PACKET_TIME = 0.3  # a packet holds 1500 samples of 0.2 ms
BLOCKS = 50
RANGES = {1: 1.25, 2: 2.5, 5: 5.0}


def log(text):
    print(text, flush=True)


class Unit:
    def __init__(self, port, model, serial):
        self.port = port
        self.model = model
        self.serial = serial
        self.version4 = serial.startswith("4")
        self.range = 1.25
        self.sequence = None  # the sequence byte the next block must carry; None after a stop
        self.blocks = []
        self.packets = 0
        self.next_request = None

    def command(self, data):
        """Handles the commands at the front of data and returns what is left of it."""
        while data:
            code = data[0]
            # The program waits only 5 ms for the identification, so replies go before the log.
            if code == 0xAA:
                os.write(self.port, (self.model + "\r\n").encode())
                log("identify: " + self.model)
                data = data[1:]
            elif code == 8:
                os.write(self.port, self.serial.encode())
                log("serial number: " + self.serial)
                data = data[1:]
            elif code == ord("C"):
                log("C: closing")
                data = data[1:]
            elif len(data) < 64:
                break
            else:
                self.frame(data[:64])
                data = data[64:]
        return data

    def frame(self, f):
        code = f[0]
        dac = f[1] * 256 + f[2]
        if code == 1:
            self.block(f)
        elif code == 0:
            self.range = RANGES.get(f[1], f[1])
            log("range: +/-%g mV" % self.range)
        elif code == 9:
            log("pacing DAC low range: %d (%.2f mV)" % (dac, (dac - 2048) / 2000 / 1.013 * 2.5))
        elif code == 4:
            log("pacing DAC high range: %d (%.0f mV)" % (dac, (dac - 2048) / 2000 * 700))
        elif code == 5:
            log("channel B DAC: %d" % dac)
        elif code == 6:
            log("DC offset off")
        elif code == 7:
            log("relays K=%06X P24=%d P25=%d" % (f[1] << 16 | f[2] << 8 | f[3], f[4], f[5]))
        elif code == 83:
            log("stop")
            self.sequence = None
            self.blocks = []
            self.next_request = None
        else:
            log("unknown command %d" % code)

    def block(self, f):
        if self.sequence is not None and f[1] != self.sequence:
            log("sequence error: block %d where %d was due" % (f[1], self.sequence))
            os.write(self.port, ("S" + "SEQ %03d GOT%03d" % (self.sequence, f[1])).encode())
            self.sequence = None
            self.blocks = []
            self.next_request = None
            return
        self.sequence = (f[1] + 1) % 256
        self.blocks.append(f)
        if len(self.blocks) == BLOCKS:
            self.packet(self.blocks)
            self.blocks = []
            self.next_request = time.monotonic() + PACKET_TIME

    def packet(self, blocks):
        samples = []
        paced = False
        for b in blocks:
            paced |= b[3] != 0
            for i in range(4, 64, 2):
                vh, vl = b[i], b[i + 1]
                code = (vh & 15) * 256 + vl
                if self.version4 and vh & 64:
                    samples.append((code - 2048) / 2)
                    paced = True
                else:
                    samples.append((code - 2048) / 2000 * self.range)
                paced |= bool(vh & 128) or (not self.version4 and bool(vh & 32))
        self.packets += 1
        log("packet %d: %.3f to %.3f mV%s" % (self.packets, min(samples), max(samples),
                                              ", pacing flagged" if paced else ""))

    def run(self):
        data = b""
        while True:
            wait = None if self.next_request is None else max(0, self.next_request - time.monotonic())
            if not select.select([self.port], [], [], wait)[0]:
                # The packet in hand has played: ask for the next ('N' and one more character).
                self.next_request = None
                os.write(self.port, b"N\r")
                continue
            data = self.command(data + os.read(self.port, 4096))


def main():
    model = sys.argv[1] if len(sys.argv) > 1 else "SECG"
    serial = sys.argv[2] if len(sys.argv) > 2 else "2010003"
    master, slave = os.openpty()
    tty.setraw(slave)
    # Written whole, then renamed, so the program never reads a part of it.
    with open(PORT_FILE + ".new", "w") as f:
        f.write(os.ttyname(slave))
    os.replace(PORT_FILE + ".new", PORT_FILE)
    log("unit %s s/n %s on %s" % (model, serial, os.ttyname(slave)))
    Unit(master, model, serial).run()


if __name__ == "__main__":
    main()
