#!/usr/bin/env python3
"""Stand-in for the glucose transmitter on its USB serial port (COMn under Windows).

It serves a pseudo-terminal and links it to --link (e.g. <dir>/COM7, the name the program opens from its
working directory). It keeps a memory image of the transmitter: the registers of the library's memory maps
(002_CommunicationCommonLibrary/src/Properties/RegisterMemoryMap.xml and LogRegisterMemoryMap.xml) and the
log records in the flash ranges of MemoryAddressMap (enums of Connection/PhoenixConnectInfo.cs), seeded from
transmitter.json. Frames: request 55 | len(2, LE) | cmd | fields | CRC16 (LE), reply 55 | len | cmd|0x80 |
payload | CRC16; the CRC (poly 0x1021, init 0) covers the length bytes, the ID and the payload.
Served: ping, unlock, 1/2/4/N-byte register reads and writes, log downloads by record range, 4 KB page
reads (0x29), the test read of N raw bytes (0x60 07) and current date/time get/set. Every frame is logged to stderr.

Usage: python3 simulator.py --link <dir>/COM7 [--data transmitter.json]
"""
import argparse, datetime, json, os, re, select, signal, struct, sys, tty
import xml.etree.ElementTree as ET

HERE = os.path.dirname(os.path.abspath(__file__))
SRC = os.path.join(HERE, '..', '..', '002_CommunicationCommonLibrary', 'src')
FLASH_SIZE = 0x800000
FW_VERSION_ADDR = (0x00000A, 0x0000A2)   # read by QuickCommands.GetReaderSoftwareVersion, 4 ASCII bytes each
MATH_INT_PARAMS = (0, 2, 30, 32, 38, 41)  # uint32 among the float parameters of the math record

# Field layouts of the 002 event classes the library picks for firmware >= 6.04.01 and memory map 5.02.
# Codes: struct letters, 'u24' (3 bytes), 'date'/'time' (sensor encoding of DateUtil), 'b8' (8 raw bytes),
# 'nX' (n values of X); a third item scales the value (tenths, volts / 0.006).
BASE = [('record', 'H'), ('date', 'date'), ('time', 'time'), ('global_counter', 'I')]
LOGS = {  # name: address enum of PhoenixConnectInfo.cs (its "_1" twin from 6.04.01 on), LR register prefix, fields,
          # bytes after each record in flash (the type byte the page scans count)
    'math': ('MathLogAddress', 'LRMathematicalModel', BASE + [('sensor_id', 'I'), ('count', 'B'), ('params', 'math')], 1),
    'alert': ('AlertLogAddress', 'LRSensorGlucoseAlertLog', BASE + [('type', 'B'), ('glucose', 'H'), ('rate', 'h', 10), ('threshold', 'H')], 1),
    'error': ('ErrorLogAddress', 'LRErrorLog', BASE + [('type', 'H'), ('info', 'b8')], 1),
    'blood_glucose': ('BloodGlucoseLogAddress', 'LRBloodGlucoseDataLog', BASE + [
        ('sample_date', 'date'), ('sample_time', 'time'), ('mma_date', 'date'), ('mma_time', 'time'),
        ('decision_date', 'date'), ('decision_time', 'time'), ('glucose', 'H'), ('meter', 'H'),
        ('calibration_flags', 'B'), ('suspicious', 'B'), ('sensor_record', 'u24')], 1),
    'patient': ('PatientEventLogAddress', 'LRPatientEventLog', BASE + [('event', 'B'), ('a', 'H'), ('b', 'H'), ('text_length', 'B')], 1),
    'battery': ('BatteryLogAddress', 'LRBatteryLog', BASE + [('type', 'B'), ('voltage', 'H', 1 / 0.006), ('average_voltage', 'H', 1 / 0.006), ('percent', 'B')], 1),
    'misc': ('MiscEventLogAddress', 'LRMiscellaneousEvent', BASE + [('type', 'H'), ('info', 'b8')], 1),
    'sensor_glucose': ('SensorGlucoseLogAddress', 'LRSensorGlucoseDataLog', [('record', 'u24')] + BASE[1:] + [
        ('sensor_id', 'I'), ('blinks', 'i'), ('adcs', '8H'), ('glucose', 'H'), ('trend', 'h', 10), ('alert_flags', 'B'), ('blinding_cause', 'B')], 1),
    'glucose_algo': ('GlucoseAlgoLogAddress', 'LRGlucoseAlgoLog', [('record', 'u24'), ('date', 'date'), ('time', 'time'),
        ('phase', 'B'), ('accelerometer_temperature', 'b'), ('accelerometer', 'H'), ('stm_temperature', 'h'), ('values', '28f'), ('signal_quality', 'B')], 1),
    'boot': ('BootLoaderLogAddress', None, BASE + [('type', 'H'), ('info', 'b8'), ('crc', 'B')], 0),
}
# Patient event fields by event type (EventType: insulin 1, meal 2, exercise 4, health 8).
PATIENT = {1: ('insulin_type', 'units'), 2: ('meal_type', 'carbohydrates'), 4: ('intensity', 'duration'), 8: ('health_type', 'severity')}
# Record-range commands (CMD_READ_LOG_* and CMD_DOWNLOAD_*): log, reply header before the records.
RANGE_CMDS = {0x1F: 'math', 0x7F: 'math', 0x13: 'alert', 0x80: 'alert', 0x28: 'error', 0x81: 'error',
              0x36: 'blood_glucose', 0x82: 'blood_glucose', 0x1E: 'patient', 0x83: 'patient', 0x21: 'battery', 0x84: 'battery',
              0x25: 'misc', 0x85: 'misc', 0x0C: 'sensor_glucose', 0x86: 'sensor_glucose', 0x87: 'glucose_algo', 0xA6: 'boot'}


def log(msg):
    sys.stderr.write('[transmitter] %s\n' % msg)
    sys.stderr.flush()


def crc16(data):
    crc = 0
    for b in data:
        crc ^= b << 8
        for _ in range(8):
            crc = ((crc << 1) ^ 0x1021) & 0xFFFF if crc & 0x8000 else (crc << 1) & 0xFFFF
    return crc


def frame(body):
    head = struct.pack('<H', len(body)) + body
    return b'\x55' + head + struct.pack('<H', crc16(head))


def utcnow():
    return datetime.datetime.now(datetime.timezone.utc).replace(tzinfo=None)


def sensor_date(text):
    d = datetime.date.fromisoformat(text)
    return ((d.year - 2000) << 9) | (d.month << 5) | d.day


def sensor_time(text):
    h, m, s = (int(x) for x in text.split(':'))
    return (h << 11) | (m << 5) | (s // 2)


def encode(code, value, scale=1):
    if code == 'date':
        return struct.pack('<H', sensor_date(value)) if value else b'\xff\xff'
    if code == 'time':
        return struct.pack('<H', sensor_time(value)) if value else b'\xff\xff'
    if code == 'u24':
        return int(value).to_bytes(3, 'little')
    if code == 'b8':
        return bytes((list(value) + [0] * 8)[:8])
    if code == 'math':
        values = list(value) + [0] * (106 - len(value))
        return b''.join(struct.pack('<I' if i in MATH_INT_PARAMS else '<f', int(v) if i in MATH_INT_PARAMS else v)
                        for i, v in enumerate(values[:106]))
    m = re.match(r'(\d+)(\w)$', code)
    if m:
        n, c = int(m.group(1)), m.group(2)
        return struct.pack('<%d%s' % (n, c), *(list(value) + [0] * n)[:n])
    if scale != 1:
        value = round(value * scale)
    return struct.pack('<' + code, value)


def encode_record(name, rec):
    rec = dict(rec)
    if name == 'patient':
        a, b = PATIENT.get(rec.get('event'), ('a', 'b'))
        rec['a'], rec['b'] = rec.get(a, 0), rec.get(b, 0)
    if name == 'math':
        rec.setdefault('count', 106)
    return b''.join(encode(f[1], rec.get(f[0], 0), *f[2:]) for f in LOGS[name][2])


def address_enums():
    text = open(os.path.join(SRC, 'Connection', 'PhoenixConnectInfo.cs')).read()
    return {m.group(1): (int(m.group(2), 16), int(m.group(3), 16))
            for m in re.finditer(r'enum\s+(\w+)\s*\{\s*Start\s*=\s*(0x[0-9A-Fa-f]+),\s*End\s*=\s*(0x[0-9A-Fa-f]+)', text)}


def memory_map_registers():
    regs = []
    for xml in ('RegisterMemoryMap.xml', 'LogRegisterMemoryMap.xml'):
        for node in ET.parse(os.path.join(SRC, 'Properties', xml)).getroot().iter():
            if node.get('Address') and node.get('NoOfBytes'):
                regs.append((node.get('RegisterType', ''), int(node.get('Address'), 16), int(node.get('NoOfBytes'))))
    return regs


class Transmitter:
    def __init__(self, data):
        self.mem = bytearray(b'\xff') * FLASH_SIZE
        self.clock_offset = datetime.timedelta(0)
        fw = data['firmware_version']
        major, minor, build = (int(x) for x in fw.split('.'))
        newer = major * 10000 + minor * 100 + build >= 60401   # FW_Version.V6_04_01 picks the "_1" flash layout
        enums = address_enums()
        self.regs = memory_map_registers()
        self.by_type = {}
        for rtype, addr, size in self.regs:
            self.by_type.setdefault(rtype, (addr, size))
        values = dict(data.get('registers', {}))
        for key, rtype in (('serial_number', 'PMRTransmitterSerialNumber'), ('model_number', 'PMRTransmitterModelNumber'),
                           ('name', 'PSRTransmitterName'), ('memory_map_version', 'PMRMemoryMapVersion'),
                           ('protocol_version', 'PMRCommunicationProtocolVersion'),
                           ('algorithm_format_version', 'PTRAlgorithmParameterFormatVersion')):
            if key in data:
                values[rtype] = data[key]
        # Logs: records numbered from "first", laid in flash page by page (a record never crosses a 4 KB page;
        # flash keeps the record number most significant byte first, as the page scans decode it).
        self.logs = {}
        for name, (enum, lr, fields, type_byte) in LOGS.items():
            if name == 'sensor_glucose' and newer:
                enum = 'GlucoseEssentialLogAddress'
            span = enums.get(enum + '_1' if newer and enum + '_1' in enums else enum)
            entry = data.get('logs', {}).get(name, {})
            first = entry.get('first', 1)
            records = [encode_record(name, dict(r, record=first + i)) for i, r in enumerate(entry.get('records', []))]
            self.logs[name] = (first, records)
            if span and records:
                slot = len(records[0]) + type_byte
                per_page = 4096 // slot
                nrec = 3 if fields[0][1] == 'u24' else 2
                for i, r in enumerate(records):
                    at = span[0] + (i // per_page) * 4096 + (i % per_page) * slot
                    self.mem[at:at + slot] = r[:nrec][::-1] + r[nrec:] + b'\x00' * type_byte
            if lr:  # first/last record-number registers (0 = empty log) and the buffer bounds
                for rtype, addr, size in self.regs:
                    if rtype.startswith(lr):
                        if 'Lowest' in rtype or 'Highest' in rtype:
                            values[rtype] = (first if 'Lowest' in rtype else first + len(records) - 1) if records else 0
                        elif span and 'BufferStart' in rtype:
                            values[rtype] = span[0]
                        elif span and 'BufferEnd' in rtype:
                            values[rtype] = span[1]
        for rtype, value in values.items():   # text: ASCII; list: bytes; {date, time}: sensor encoding; else LE
            raw = value.encode('ascii') if isinstance(value, str) else bytes(value) if isinstance(value, list) else \
                encode('date', value.get('date')) + encode('time', value.get('time')) if isinstance(value, dict) else \
                int(value).to_bytes(8, 'little')
            self.write_register(rtype, raw)
        text = fw.encode('ascii') + b'\x00' * 8   # "6.04" + ".01", joined by GetReaderSoftwareVersion
        for i, addr in enumerate(FW_VERSION_ADDR):
            self.mem[addr:addr + 4] = text[4 * i:4 * i + 4]
        log('firmware %s, %d registers, logs: %s' % (fw, len(self.regs),
            ', '.join('%s %d' % (n, len(r)) for n, (f, r) in self.logs.items())))

    def write_register(self, rtype, raw):
        if rtype not in self.by_type:
            return log('no register %s in the memory maps' % rtype)
        addr, size = self.by_type[rtype]
        self.mem[addr:addr + size] = (raw + b'\x00' * size)[:size]

    def register(self, rtype, default=0):
        if rtype not in self.by_type:
            return default
        addr, size = self.by_type[rtype]
        return int.from_bytes(self.read(addr, size), 'little')

    def read(self, addr, n):
        return bytes(self.mem[addr:addr + n]) + b'\xff' * max(0, addr + n - FLASH_SIZE)

    def now(self):
        return utcnow() + self.clock_offset

    def handle(self, cmd, f):
        """Reply body (response ID + payload) for one request."""
        rsp = bytes([cmd | 0x80])
        if cmd == 0x01:                                   # ping
            return rsp
        if cmd in (0x2A, 0x2C, 0x2E, 0x30):               # register reads: addr(3) [+ n(2)] -> addr + [n +] value
            if 'PTRDateTime' in self.by_type:             # the clock register follows the clock
                t = self.now()
                self.write_register('PTRDateTime', encode('date', t.strftime('%Y-%m-%d')) + encode('time', t.strftime('%H:%M:%S')))
            addr = int.from_bytes(f[:3], 'little')
            if cmd == 0x30:
                n = struct.unpack('<H', f[3:5])[0]
                return rsp + f[:5] + self.read(addr, n)
            return rsp + f[:3] + self.read(addr, {0x2A: 1, 0x2C: 2, 0x2E: 4}[cmd])
        if cmd in (0x2B, 0x2D, 0x2F, 0x31):               # register writes: addr(3) [+ n(2)] + value, echoed
            addr = int.from_bytes(f[:3], 'little')
            value = f[5:] if cmd == 0x31 else f[3:]
            self.mem[addr:addr + len(value)] = value
            return rsp + f
        if cmd == 0x60 and f[:1] == b'\x07':              # test read of N raw bytes: 07 addr(3) n(2) -> addr + n + bytes
            return rsp + f[1:6] + self.read(int.from_bytes(f[1:4], 'little'), struct.unpack('<H', f[4:6])[0])
        if cmd == 0x29:                                   # 4 KB page: addr(3) -> 4096 bytes
            return rsp + self.read(int.from_bytes(f[:3], 'little'), 4096)
        if cmd == 0x39:                                   # unlock: reserved(1) + key(4) = serial ^ model ^ version
            expected = self.register('PMRTransmitterSerialNumber') ^ self.register('PMRTransmitterModelNumber') ^ \
                int.from_bytes(self.read(FW_VERSION_ADDR[0], 4), 'little')
            key = struct.unpack('<I', f[1:5])[0]
            return rsp if key == expected else b'\x80\x13'   # ACCESS_DENIED
        if cmd == 0x19:                                   # date/time: date, time (GMT), zone offset, zone sign
            t = self.now()
            return rsp + struct.pack('<HHHB', sensor_date(t.strftime('%Y-%m-%d')), sensor_time(t.strftime('%H:%M:%S')),
                                     self.register('PSRTimeZoneOffset') & 0xFFFF, 1 if self.register('PSRTimeZoneOffsetSign') & 0xFF else 0)
        if cmd == 0x07:                                   # set date/time: same fields, sign 0 or 0xFF
            date, tm = struct.unpack('<HH', f[:4])
            t = datetime.datetime((date >> 9) + 2000, (date >> 5) & 0xF, date & 0x1F, tm >> 11, (tm >> 5) & 0x3F, (tm & 0x1F) * 2)
            self.clock_offset = t - utcnow()
            self.write_register('PSRTimeZoneOffset', f[4:6])
            self.write_register('PSRTimeZoneOffsetSign', f[6:7])
            return rsp
        if cmd in RANGE_CMDS:
            return self.download(cmd, RANGE_CMDS[cmd], f)
        return b'\x80\x01'                                # COMMAND_NOT_SUPPORTED

    def download(self, cmd, name, f):
        width = 3 if cmd in (0x0C, 0x86, 0x87) else 2
        lo, hi = int.from_bytes(f[:width], 'little'), int.from_bytes(f[width:2 * width], 'little')
        first, records = self.logs[name]
        lo, hi = max(lo, first), min(hi, first + len(records) - 1)
        if lo > hi:
            return b'\x80\x0e'                            # INVALID_RECORD_NUMBER_RANGE
        body = b''.join(records[lo - first:hi - first + 1])
        rsp = bytes([cmd | 0x80])
        if name in ('glucose_algo', 'boot'):              # parsed by ReadLogBootloaderResponse: records up to 0xFF
            return rsp + body + b'\xff'
        units = bytes([self.register('PSRSensorGlucoseDisplayUnits') & 0xFF])
        if name == 'sensor_glucose':
            return rsp + units + lo.to_bytes(3, 'little') + hi.to_bytes(3, 'little') + body
        head = struct.pack('<HH', lo, hi)
        if name == 'alert':
            head += struct.pack('<I', self.register('PSRSensorID') & 0xFFFFFFFF) + units
        elif name == 'blood_glucose':
            head += units
        return rsp + head + body


def serve(tx, master):
    buf = b''
    while True:
        select.select([master], [], [])
        try:
            buf += os.read(master, 65536)
        except OSError:
            continue
        while True:
            start = buf.find(b'\x55')
            if start < 0:
                buf = b''
                break
            buf = buf[start:]
            if len(buf) < 3:
                break
            n = struct.unpack('<H', buf[1:3])[0]
            if len(buf) < 5 + n:
                break
            head, crc, buf = buf[1:3 + n], struct.unpack('<H', buf[3 + n:5 + n])[0], buf[5 + n:]
            if n == 0 or crc16(head) != crc:
                log('> bad frame %s' % head.hex())
                reply = b'\x80\x04'                        # INVALID_CRC
            else:
                cmd, fields = head[2], head[3:]
                reply = tx.handle(cmd, fields)
                log('> %02X %s' % (cmd, fields.hex()))
            log('< %02X %s%s' % (reply[0], reply[1:17].hex(), '... (%d bytes)' % len(reply) if len(reply) > 17 else ''))
            out = frame(reply)
            while out:
                if not select.select([], [master], [], 5)[1]:
                    log('reply dropped, nobody reads the port')
                    break
                out = out[os.write(master, out):]


def main():
    ap = argparse.ArgumentParser(description='Simulated glucose transmitter on a pseudo-terminal.')
    ap.add_argument('--link', required=True, help='symlink to create for the port, e.g. ./COM7')
    ap.add_argument('--data', default=os.path.join(HERE, 'transmitter.json'))
    args = ap.parse_args()
    tx = Transmitter(json.load(open(args.data)))
    master, slave = os.openpty()
    tty.setraw(slave)
    os.set_blocking(master, False)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)
    log('serving on %s -> %s' % (args.link, os.ttyname(slave)))

    def stop(signum, frame_):
        if os.path.islink(args.link):
            os.remove(args.link)
        log('stopped')
        sys.exit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    serve(tx, master)


if __name__ == '__main__':
    main()
