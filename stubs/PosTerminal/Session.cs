// Stand-in for the payment terminal: what it answers to each request of the driver.
//
// Rule (amounts in minor units, k = amount % 100):
//   k 0-16  the finish frame carries AuthorizationResult number k (0 approval, 1 refusal,
//           13 card expired, ...), k 17-95 approval;
//   k 96    asks for 6 more seconds (2830110), waits 4 s, then approves;
//   k 97    asks a yes/no decision (2820010, DECISION_YES_NO) and approves only on "yes" (0);
//   k 98    answers with a POS error (2830010);
//   k 99    never answers.
// A transaction is announced with 2820110 and a 2820010 display message. Its finish frame
// (2810000) gives the card read type (magnetic when track data came, chip otherwise) and a TLV
// block with the amount (9F02), the decrypted track data (57) and the ECR transaction id (1A01).
// Track data arrives as hex, encrypted with the symmetric key handed out at the session hello
// (2841011 -> 2840000), itself encrypted with the driver's RSA public key. A reversal refers to
// an approved transaction by ECR id and amount. Abort (2821000 code 99) ends the transaction with
// 4407. The cut-off (2881111) and the report (2881211) count the approved transactions since the
// last cut-off. Prompt reports (2821211) answer the merchant profiles and the last upload.
// Barcodes (2850011): 01 scans once, 02 starts listening (three scans, 300 ms apart), 03 stops.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace PosTerminal
{
    /// <summary>What the terminal keeps across connections.</summary>
    internal sealed class TerminalState
    {
        public TerminalState(string posId, bool silent)
        {
            PosId = posId;
            Silent = silent;
        }

        public string PosId { get; }

        public bool Silent { get; }

        public readonly Dictionary<string, long> Approved = new Dictionary<string, long>();

        public int FileNumber = 1;

        public int DayCount;

        public long DayTotal;

        public string LastTransaction;

        public int Barcodes;
    }

    internal sealed class Session
    {
        private static readonly byte[] Iv = { 1, 35, 69, 103, 137, 171, 205, 239 };
        private readonly Link _link;
        private readonly TerminalState _state;
        private SymmetricAlgorithm _cipher;
        private volatile string[] _decisionAnswer;
        private volatile bool _aborted;
        private volatile bool _listening;
        private Thread _transaction;

        public Session(Link link, TerminalState state)
        {
            _link = link;
            _state = state;
        }

        public void Run()
        {
            string payload;
            while ((payload = _link.Receive()) != null)
            {
                Console.WriteLine("<- " + payload);
                if (_state.Silent || payload == "06" || payload == "\u0006" || !payload.StartsWith("|"))
                    continue;
                var fields = payload.Substring(1).Split('|');
                try
                {
                    Handle(fields);
                }
                catch (Exception x) when (x is FormatException || x is IndexOutOfRangeException || x is CryptographicException)
                {
                    Console.WriteLine("request not understood: " + x.Message);
                }
            }
            _listening = false;
            _aborted = true;
        }

        private void Handle(string[] fields)
        {
            switch (fields[0])
            {
                case "2841011":
                    Hello(fields);
                    break;
                case "2811111":
                    if (fields[15] == "1")
                        Reverse(fields);
                    else
                        StartTransaction(fields);
                    break;
                case "2821000":
                    if (fields[1] == "99")
                        _aborted = true;
                    else
                        _decisionAnswer = fields;
                    break;
                case "2881111":
                    Cutoff("2880300", true);
                    break;
                case "2881211":
                    Cutoff("2880400", false);
                    break;
                case "2821211":
                    PromptReport(fields[1]);
                    break;
                case "2850011":
                    Barcode(fields[1]);
                    break;
            }
        }

        private void Hello(string[] fields)
        {
            if (fields[1] != "1")
            {
                _cipher = null;
                _link.Send("|2840000|0|||" + _state.PosId + "|");
                return;
            }
            _cipher = fields[2] == "0" ? DES.Create() : fields[2] == "1" ? (SymmetricAlgorithm)TripleDES.Create() : Aes.Create();
            _cipher.GenerateKey();
            _cipher.IV = _cipher is Aes ? Iv.Concat(Iv).ToArray() : Iv;
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.ImportParameters(PublicKey(Hex.Decode(fields[5])));
                var key = rsa.Encrypt(_cipher.Key, false);
                _link.Send("|2840000|0|" + key.Length + "|" + Hex.Encode(key) + "|" + _state.PosId + "|");
            }
        }

        /// <summary>Modulus and exponent of an X.509 SubjectPublicKeyInfo holding an RSA key.</summary>
        private static RSAParameters PublicKey(byte[] der)
        {
            var reader = new Der(der);
            reader.Enter(0x30);
            reader.Skip(0x30);
            reader.Enter(0x03);
            reader.Position++;
            reader.Enter(0x30);
            return new RSAParameters { Modulus = reader.Integer(), Exponent = reader.Integer() };
        }

        private void StartTransaction(string[] fields)
        {
            // A transaction that has sent its last frame may still wait out the link's pause.
            if (_transaction != null && !_transaction.Join(1000))
                return;
            _aborted = false;
            _decisionAnswer = null;
            _transaction = new Thread(() => Transaction(fields)) { IsBackground = true };
            _transaction.Start();
        }

        private void Transaction(string[] fields)
        {
            var amount = long.Parse(fields[3]);
            var rule = (int)(amount % 100);
            if (rule == 99)
                return;
            _link.Send("|2820110|");
            _link.Send("|2820010|0|Zbliz lub wloz karte|0|0|30|");
            if (rule == 98)
            {
                _link.Send("|2830010|");
                return;
            }
            var result = rule <= 16 ? Results[rule] : "0000";
            if (rule == 96)
            {
                _link.Send("|2830110|6|");
                Thread.Sleep(4000);
            }
            if (rule == 97)
            {
                _link.Send("|2820010|0|Potwierdz kwote " + (amount / 100.0).ToString("0.00", CultureInfo.InvariantCulture) + "|0|1|30|");
                var end = DateTime.Now.AddSeconds(30);
                while (_decisionAnswer == null && !_aborted && DateTime.Now < end)
                    Thread.Sleep(50);
                result = _decisionAnswer != null && _decisionAnswer[1] == "01" && _decisionAnswer[3] == "0" ? "0000" : "1000";
            }
            if (_aborted)
                result = "4407";
            var track = fields[14].Length == 0 ? null : _cipher == null ? fields[14] : Decrypt(fields[14]);
            var ecrId = fields.Length > 22 ? fields[22] : "";
            var tlv = Tlv("9F02", Bcd(amount, 6)) + (track == null ? "" : Tlv("57", Encoding.ASCII.GetBytes(track))) + (ecrId.Length == 0 ? "" : Tlv("1A01", Encoding.ASCII.GetBytes(ecrId), true));
            if (result == "0000")
            {
                lock (_state)
                {
                    if (ecrId.Length > 0)
                        _state.Approved[ecrId] = amount;
                    _state.DayCount++;
                    _state.DayTotal += amount;
                    _state.LastTransaction = ecrId;
                }
            }
            _link.Send("|2810000|0|" + (track == null ? 3 : 1) + "|" + result + "|" + tlv.Length + "|" + tlv + "|");
        }

        private static readonly string[] Results =
        {
            "0000", "1000", "4400", "4401", "4402", "4403", "4407", "4408", "4411", "4409", "4410", "4500", "4501", "4502", "4600", "4601", "9000"
        };

        private string Decrypt(string hex)
        {
            using (var decryptor = _cipher.CreateDecryptor())
            {
                var data = Hex.Decode(hex);
                return Encoding.ASCII.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private void Reverse(string[] fields)
        {
            var amount = long.Parse(fields[3]);
            var ecrId = fields[22];
            string result;
            lock (_state)
            {
                if (!_state.Approved.TryGetValue(ecrId, out var original))
                    result = "4400";
                else if (original != amount)
                    result = "4403";
                else
                {
                    result = "0000";
                    _state.Approved.Remove(ecrId);
                    _state.DayCount--;
                    _state.DayTotal -= amount;
                }
            }
            _link.Send("|2810000|0|" + (fields[14].Length == 0 ? 3 : 1) + "|" + result + "|");
        }

        private void Cutoff(string answer, bool close)
        {
            string reply;
            lock (_state)
            {
                var tlv = Tlv("9F02", Bcd(_state.DayTotal, 6)) + Tlv("9A", Bcd(long.Parse(DateTime.Now.ToString("yyMMdd")), 3));
                reply = "|" + answer + "|0|" + _state.FileNumber + "|" + _state.DayCount + "|" + tlv.Length + "|" + tlv + "|";
                if (close)
                {
                    _state.FileNumber++;
                    _state.DayCount = 0;
                    _state.DayTotal = 0;
                }
            }
            _link.Send(reply);
        }

        private void PromptReport(string code)
        {
            string text;
            lock (_state)
            {
                text = code == "01" ? "01 PROFIL GLOWNY;02 PROFIL DODATKOWY"
                    : code == "04" ? (_state.LastTransaction == null ? "BRAK TRANSAKCJI" : "WYSLANO " + _state.LastTransaction)
                    : "";
            }
            _link.Send("|2820200|" + code + "|" + text.Length + "|" + text + "|");
        }

        private void Barcode(string command)
        {
            if (command == "01")
            {
                _link.Send("|2851000|0|" + NextBarcode() + "|");
            }
            else if (command == "02")
            {
                _listening = true;
                new Thread(() =>
                {
                    for (var i = 0; i < 3 && _listening; i++)
                    {
                        Thread.Sleep(300);
                        if (_listening)
                            _link.Send("|2851000|0|" + NextBarcode() + "|");
                    }
                }) { IsBackground = true }.Start();
            }
            else if (command == "03")
            {
                _listening = false;
            }
        }

        /// <summary>EAN-13 codes 590000000001x, 590000000002x, ... with their check digit.</summary>
        private string NextBarcode()
        {
            int number;
            lock (_state)
                number = ++_state.Barcodes;
            var digits = "590" + number.ToString("D9");
            var sum = digits.Select((c, i) => (c - '0') * (i % 2 == 0 ? 1 : 3)).Sum();
            return digits + (10 - sum % 10) % 10;
        }

        private static byte[] Bcd(long value, int bytes)
        {
            var digits = value.ToString("D" + bytes * 2);
            return Enumerable.Range(0, bytes).Select(i => (byte)((digits[2 * i] - '0') << 4 | (digits[2 * i + 1] - '0'))).ToArray();
        }

        /// <summary>One TLV entry as hex; vendor tags carry a two-byte length.</summary>
        private static string Tlv(string tag, byte[] value, bool vendor = false)
        {
            var length = vendor ? new[] { (byte)(value.Length >> 8), (byte)value.Length }
                : value.Length < 0x80 ? new[] { (byte)value.Length } : new byte[] { 0x81, (byte)value.Length };
            return tag + Hex.Encode(length) + Hex.Encode(value);
        }
    }

    internal static class Hex
    {
        public static string Encode(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }

        public static byte[] Decode(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
        }
    }

    /// <summary>Just enough DER reading for an X.509 RSA public key.</summary>
    internal sealed class Der
    {
        private readonly byte[] _data;

        public Der(byte[] data)
        {
            _data = data;
        }

        public int Position;

        private int Header(byte tag)
        {
            if (_data[Position++] != tag)
                throw new FormatException("unexpected DER tag");
            int length = _data[Position++];
            if (length < 0x80)
                return length;
            var count = length & 0x7F;
            length = 0;
            for (var i = 0; i < count; i++)
                length = length << 8 | _data[Position++];
            return length;
        }

        public void Enter(byte tag)
        {
            Header(tag);
        }

        public void Skip(byte tag)
        {
            var length = Header(tag);
            Position += length;
        }

        public byte[] Integer()
        {
            var length = Header(0x02);
            var value = _data.Skip(Position).Take(length).SkipWhile((b, i) => b == 0 && i < length - 1).ToArray();
            Position += length;
            return value;
        }
    }
}
