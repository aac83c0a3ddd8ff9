#!/usr/bin/env bash
# Starts CUPS and sets up the PDF printer "PDF" (printer-driver-cups-pdf) as the default.
# The pages land in /var/spool/cups-pdf/ANONYMOUS (or the user's ~/PDF).
set -e
export PATH="$PATH:/usr/sbin:/sbin"
# "lpstat -r" exits with 0 either way; its words tell whether the scheduler runs.
fut() { lpstat -r 2>/dev/null | grep -q "is running"; }
if ! fut; then
    mkdir -p /run/cups
    cupsd
    for i in $(seq 1 20); do fut && break; sleep 1; done
    fut || { tail -n 20 /var/log/cups/error_log; exit 1; }
fi
# Mono draws a landscape page turned already and still sends "landscape" with the job; CUPS's
# pstops would then turn every page after the first once more. So the PostScript goes to
# cups-pdf as it comes (the PPD's own filter line, commented out there, is replaced).
ppd=$(mktemp --suffix=.ppd)
sed 's|^\*% cupsFilter:.*|*cupsFilter: "application/postscript 0 -"|' /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd > "$ppd"
lpadmin -p PDF -E -v cups-pdf:/ -P "$ppd"
rm -f "$ppd"
lpadmin -d PDF
# cups-pdf lets ghostscript turn each page by the direction of most of its text; the pages
# (vertical table headers, landscape sheets) keep the orientation they are printed in.
sed -i 's|^#\?GSCall .*|GSCall %s -q -dCompatibilityLevel=%s -dNOPAUSE -dBATCH -dSAFER -sDEVICE=pdfwrite -sOutputFile="%s" -dAutoRotatePages=/None -dAutoFilterColorImages=false -dColorImageFilter=/FlateEncode -dPDFSETTINGS=/prepress -c -f %s|' /etc/cups/cups-pdf.conf
