#!/usr/bin/python3
"""Stand-in for the barcode fonts, which can't be had here: writes placeholder font families
under the exact names that Barcoder and the add-in look for, made from Debian's DejaVu Sans
(they draw letters, not bars), and a fonts.conf that makes them visible through FONTCONFIG_FILE.

Usage: make-fonts.py OUTDIR
"""
import os, sys
from fontTools import subset
from fontTools.ttLib import TTFont

SOURCE = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"
HEIGHTS = [" Short", "", " Mid", " Tall"]


def family_names():
    # Each base in every height; readable forms add " HR", ITF 14 adds " Border" before it.
    for base in ["BC 128", "BC 39", "BC EAN 8", "BC EAN 13", "BC I25", "BC UPC A", "BC UPC E"]:
        for h in HEIGHTS:
            yield base + h
            yield base + h + " HR"
            if base == "BC I25":
                yield base + h + " Border"
                yield base + h + " Border HR"
    # Readable Code 128 sets A/B and C have families of their own.
    for base in ["BC 128 AB", "BC 128 C"]:
        for h in HEIGHTS:
            yield base + h + " HR"


def main(outdir):
    os.makedirs(outdir, exist_ok=True)
    font = TTFont(SOURCE)
    options = subset.Options()
    options.name_IDs = ["*"]
    subsetter = subset.Subsetter(options)
    subsetter.populate(unicodes=range(0x20, 0x100))
    subsetter.subset(font)
    for family in family_names():
        name = font["name"]
        name.removeNames(nameID=16)
        name.removeNames(nameID=17)
        for nid, text in ((1, family), (4, family), (16, family), (6, family.replace(" ", ""))):
            name.setName(text, nid, 3, 1, 0x409)
            name.setName(text, nid, 1, 0, 0)
        font.save(os.path.join(outdir, family.replace(" ", "_") + ".ttf"))
    with open(os.path.join(outdir, "fonts.conf"), "w") as conf:
        conf.write('<?xml version="1.0"?>\n<!DOCTYPE fontconfig SYSTEM "fonts.dtd">\n<fontconfig>\n'
                   '  <include ignore_missing="yes">/etc/fonts/fonts.conf</include>\n'
                   '  <dir>%s</dir>\n</fontconfig>\n' % os.path.abspath(outdir))


if __name__ == "__main__":
    main(sys.argv[1])
