#!/bin/bash
# Installs and starts the SMTP server that SQLNotify.App's tests and tries mail through: Debian's
# postfix on 127.0.0.1:25 with STARTTLS (a self-signed certificate for localhost that Mono trusts
# through ca-certificates-mono), delivering mail for every address into the one Maildir
# /var/mail/sqlnotify/all/ (log: /var/log/postfix.log). Safe to run again.
set -e

if ! dpkg -s postfix >/dev/null 2>&1 || ! dpkg -s ca-certificates-mono >/dev/null 2>&1; then
    echo "postfix postfix/main_mailer_type select No configuration" | debconf-set-selections
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postfix ca-certificates-mono openssl >/dev/null
fi

cert=/usr/local/share/ca-certificates/sqlnotify-localhost.crt
if [ ! -f /etc/postfix/sqlnotify.key ] || [ ! -f "$cert" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=localhost" \
        -addext "subjectAltName=DNS:localhost,IP:127.0.0.1" \
        -keyout /etc/postfix/sqlnotify.key -out /etc/postfix/sqlnotify.crt 2>/dev/null
    cp /etc/postfix/sqlnotify.crt "$cert"
    update-ca-certificates >/dev/null 2>&1
fi

mkdir -p /var/mail/sqlnotify
chown mail:mail /var/mail/sqlnotify
echo '/.*/ OK' > /etc/postfix/sqlnotify_domains
echo '/.*/ all/' > /etc/postfix/sqlnotify_mailboxes
[ -f /etc/postfix/master.cf ] || cp /usr/share/postfix/master.cf.dist /etc/postfix/master.cf
touch /etc/postfix/main.cf
postconf -e \
    "myhostname = localhost" \
    "mydestination =" \
    "inet_interfaces = loopback-only" \
    "inet_protocols = ipv4" \
    "mynetworks = 127.0.0.0/8" \
    "smtpd_relay_restrictions = permit_mynetworks, reject" \
    "smtpd_tls_cert_file = /etc/postfix/sqlnotify.crt" \
    "smtpd_tls_key_file = /etc/postfix/sqlnotify.key" \
    "smtpd_tls_security_level = may" \
    "virtual_mailbox_domains = regexp:/etc/postfix/sqlnotify_domains" \
    "virtual_mailbox_maps = regexp:/etc/postfix/sqlnotify_mailboxes" \
    "virtual_mailbox_base = /var/mail/sqlnotify" \
    "virtual_minimum_uid = $(id -u mail)" \
    "virtual_uid_maps = static:$(id -u mail)" \
    "virtual_gid_maps = static:$(id -g mail)" \
    "alias_maps = hash:/etc/aliases" \
    "maillog_file = /var/log/postfix.log" \
    "compatibility_level = 3.6"
newaliases 2>/dev/null || true
postfix status >/dev/null 2>&1 && postfix reload >/dev/null 2>&1 || postfix start >/dev/null 2>&1
for i in $(seq 1 30); do
    (exec 3<>/dev/tcp/127.0.0.1/25) 2>/dev/null && break
    sleep 1
done
