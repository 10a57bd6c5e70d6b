#!/usr/bin/env python3
"""Writes the placeholder art and documents of Quadri Orario (013): blank images, icon and
cursors of the sizes the forms use, the help manual and the six support guides (a one-page PDF
bearing only the guide's title, and a blank page-shaped thumbnail).

    python3 QuadriOrario/tools/placeholders.py

Resources go to src/Properties/Resources/, documents to Help/ (the manual, copied beside the
program) and Help/Supporto/ (the guides, which belong in the exported data folder)."""
import os
import struct
import zlib

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
RES = os.path.join(ROOT, "src", "Properties", "Resources")
HELP = os.path.join(ROOT, "Help")

RED = (179, 0, 2)
TEAL = (0, 113, 108)
GREY = (233, 233, 233)
WHITE = (255, 255, 255)


def png(path, width, height, color, border=None):
    rows = b""
    for y in range(height):
        row = bytearray(b"\x00")
        for x in range(width):
            edge = border and (x == 0 or y == 0 or x == width - 1 or y == height - 1)
            row += bytes(border if edge else color)
        rows += bytes(row)

    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data) & 0xffffffff)

    data = (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(rows, 9)) + chunk(b"IEND", b""))
    with open(path, "wb") as f:
        f.write(data)


def icon_or_cursor(path, kind, hotspot=(0, 0)):
    """A 32 x 32 two-colour .ico (kind 1) or .cur (kind 2): a filled square, transparent corner-free."""
    size = 32
    header = struct.pack("<IiiHHIIiiII", 40, size, size * 2, 1, 1, 0, 0, 0, 0, 2, 0)
    palette = struct.pack("<BBBBBBBB", 0, 0, 0, 0, RED[2], RED[1], RED[0], 0)
    xor = b"\xff\xff\xff\xff" * size
    mask = b"\x00\x00\x00\x00" * size
    image = header + palette + xor + mask
    planes, bits = (1, 1) if kind == 1 else hotspot
    entry = struct.pack("<BBBBHHII", size, size, 2, 0, planes, bits, len(image), 6 + 16)
    with open(path, "wb") as f:
        f.write(struct.pack("<HHH", 0, kind, 1) + entry + image)


def pdf(path, title):
    text = title.replace("\\", "\\\\").replace("(", "\\(").replace(")", "\\)")
    stream = "BT /F1 24 Tf 72 760 Td (%s) Tj ET" % text
    objects = [
        "<< /Type /Catalog /Pages 2 0 R >>",
        "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
        "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R "
        "/Resources << /Font << /F1 5 0 R >> >> >>",
        "<< /Length %d >>\nstream\n%s\nendstream" % (len(stream), stream),
        "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
    ]
    out = b"%PDF-1.4\n"
    offsets = []
    for i, body in enumerate(objects, 1):
        offsets.append(len(out))
        out += ("%d 0 obj\n%s\nendobj\n" % (i, body)).encode("latin-1")
    xref = len(out)
    out += ("xref\n0 %d\n0000000000 65535 f \n" % (len(objects) + 1)).encode()
    for offset in offsets:
        out += ("%010d 00000 n \n" % offset).encode()
    out += ("trailer\n<< /Size %d /Root 1 0 R >>\nstartxref\n%d\n%%%%EOF\n" % (len(objects) + 1, xref)).encode()
    with open(path, "wb") as f:
        f.write(out)


def main():
    os.makedirs(RES, exist_ok=True)
    os.makedirs(os.path.join(HELP, "Supporto"), exist_ok=True)

    icon_or_cursor(os.path.join(RES, "logoTI.ico"), 1)
    icon_or_cursor(os.path.join(RES, "pan.cur"), 2, (16, 16))
    icon_or_cursor(os.path.join(RES, "pan_close.cur"), 2, (16, 16))
    png(os.path.join(RES, "_new.png"), 16, 16, WHITE)
    png(os.path.join(RES, "helpButton.png"), 12, 12, TEAL)
    png(os.path.join(RES, "headlogo.png"), 826, 92, TEAL)
    png(os.path.join(RES, "arrow_red_inverse_doubletop.png"), 16, 16, RED)
    png(os.path.join(RES, "help48.png"), 48, 48, TEAL)
    png(os.path.join(RES, "btnBackground.png"), 59, 40, GREY)
    png(os.path.join(RES, "button.png"), 65, 23, RED)
    png(os.path.join(RES, "document48.png"), 48, 48, GREY, RED)
    png(os.path.join(RES, "extra.png"), 16, 16, TEAL)
    for name, color in (("zoom_in_32", GREY), ("zoom_out_32", GREY), ("zoomIn_32active", RED),
                        ("zoomOut_32active", RED), ("zoomIn_32disabled", WHITE), ("zoomOut_32disabled", WHITE)):
        png(os.path.join(RES, name + ".png"), 32, 32, color, TEAL)

    pdf(os.path.join(HELP, "Manuale Quadri Orario.pdf"), "Quadri Orario - Manuale")
    for title in ("Come si consulta un quadro orario", "Simboli", "Indice grafico delle relazioni",
                  "Schema collegamenti internazionali", "Schema collegamenti lunga percorrenza",
                  "Servizi diretti"):
        pdf(os.path.join(HELP, "Supporto", title + ".pdf"), title)
        png(os.path.join(HELP, "Supporto", title + ".png"), 100, 140, WHITE, RED)


if __name__ == "__main__":
    main()
