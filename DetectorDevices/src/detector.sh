#!/bin/sh
# detector.sh: run by DetectorDevices on the device it detects (over SSH). It prints the device's
# parameters as the XML of the detection table (ExtractedParamsDS), which DetectorDevices saves
# as current.xml: one ParamsTable row per parameter, each section/name pair once.

esc() {
    printf '%s' "$1" | sed -e 's/&/\&amp;/g' -e 's/</\&lt;/g' -e 's/>/\&gt;/g'
}

param() {
    printf '  <ParamsTable>\n    <SectionName>%s</SectionName>\n    <ParamName>%s</ParamName>\n    <Value>%s</Value>\n  </ParamsTable>\n' \
        "$(esc "$1")" "$(esc "$2")" "$(esc "$3")"
}

echo '<?xml version="1.0" standalone="yes"?>'
echo '<ExtractedParamsDS>'

param "Network" "Computer Name" "$(uname -n)"

os="$(uname -s)"
if [ -r /etc/os-release ]; then
    os="$(. /etc/os-release && echo "$PRETTY_NAME")"
fi
param "Operating System" "Operating System" "$os"
param "Operating System" "Kernel" "$(uname -r)"
param "Operating System" "Architecture" "$(uname -m)"

# Every interface with a hardware address, numbered NIC1..NICn.
n=0
for dev in /sys/class/net/*; do
    name="${dev##*/}"
    mac="$(cat "$dev/address" 2>/dev/null)"
    case "$mac" in ""|00:00:00:00:00:00) continue ;; esac
    n=$((n + 1))
    param "NIC$n" "Connection Name" "$name"
    param "NIC$n" "MAC Address" "$mac"
    i=0
    if command -v ip >/dev/null 2>&1; then
        for addr in $(ip -o -4 addr show dev "$name" 2>/dev/null | awk '{print $4}'); do
            param "NIC$n" "IPAddress$i" "${addr%/*}"
            i=$((i + 1))
        done
    fi
done
param "Network" "Number of NIC's" "$n"

echo '</ExtractedParamsDS>'
