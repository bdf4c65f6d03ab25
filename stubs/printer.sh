#!/bin/sh
# Printer stand-in: starts CUPS and makes a cups-pdf queue, PDF, the default printer.
# Printed pages land as PDF files in $HOME/PDF.
cupsd
lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_noopt.ppd
lpadmin -d PDF
