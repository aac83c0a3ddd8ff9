#!/usr/bin/env bash
# Starts CUPS and sets up the PDF printer "PDF" (printer-driver-cups-pdf) as the default.
# The pages land in /var/spool/cups-pdf/ANONYMOUS (or the user's ~/PDF).
set -e
export PATH="$PATH:/usr/sbin:/sbin"
if ! lpstat -r >/dev/null 2>&1; then
    cupsd >/dev/null 2>&1 || true
    for i in 1 2 3 4 5 6 7 8 9 10; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
fi
if ! lpstat -p PDF >/dev/null 2>&1; then
    lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null \
        || lpadmin -p PDF -E -v cups-pdf:/ -m everywhere 2>/dev/null \
        || lpadmin -p PDF -E -v cups-pdf:/
fi
lpadmin -d PDF
