// Stand-in for the smart-card reader (a device these machines lack): one reader, whose card's
// files come from a card image file named in the appSettings key "SmartCardImageFile" (a relative
// path is taken from the program's folder). Each line of the image is "<file id>=<file contents in
// hex>", e.g. "6004=3132..."; lines without "=" are ignored. The hex conversions are real.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;

namespace Common.SmartCard
{
    public class SMARTCARDHELPER
    {
        private const string ReaderName = "Stand-in card reader";

        private Dictionary<string, byte[]> _cardFiles;
        private byte[] _selectedFile;

        /// <summary>Lists the one stand-in reader, when a card image is configured.</summary>
        public bool Get_Reader_List(out List<string> lstReaders, out int intReaderContext, out string strErrorMsg)
        {
            lstReaders = new List<string>();
            intReaderContext = 0;
            if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["SmartCardImageFile"]))
            {
                strErrorMsg = "No smart card reader found";
                return false;
            }
            lstReaders.Add(ReaderName);
            intReaderContext = 1;
            strErrorMsg = string.Empty;
            return true;
        }

        /// <summary>Connects to the reader: reads the card image, which fails when no card is in it.</summary>
        public bool Connect_Slected_Reader(int intReaderContext, string strReader, out uint uintHandle, out uint uintProtocol, out string strErrorMsg)
        {
            uintHandle = 0;
            uintProtocol = 0;
            string path = ConfigurationManager.AppSettings["SmartCardImageFile"];
            path = string.IsNullOrEmpty(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            if (intReaderContext == 0 || strReader != ReaderName || string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                strErrorMsg = "No card in the reader";
                return false;
            }
            _cardFiles = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(path))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                {
                    _cardFiles[line.Substring(0, separator).Trim()] = HexToBytes(line.Substring(separator + 1).Trim());
                }
            }
            uintHandle = 1;
            uintProtocol = 1;
            strErrorMsg = string.Empty;
            return true;
        }

        public void Disconnect_Selected_Reader(uint uintHandle, out string strErrorMsg)
        {
            _cardFiles = null;
            _selectedFile = null;
            strErrorMsg = string.Empty;
        }

        /// <summary>Selects a file of the card; the master file and directories hold no data of their own.</summary>
        public bool SelectNgetFileLength(uint uintHandle, uint uintProtocol, string strFileId)
        {
            if (_cardFiles == null || uintHandle == 0)
            {
                return false;
            }
            byte[] contents;
            if (_cardFiles.TryGetValue(strFileId, out contents))
            {
                _selectedFile = contents;
                return true;
            }
            _selectedFile = new byte[0];
            return strFileId == "3F00" || strFileId == "6000";
        }

        /// <summary>Reads up to intLength bytes of the selected file; "SUCESS" when the read worked.</summary>
        public string ReadBinaryFile(uint uintHandle, uint uintProtocol, int intLength, out byte[] bytes)
        {
            bytes = new byte[intLength];
            if (_selectedFile == null)
            {
                return "No file selected";
            }
            Array.Copy(_selectedFile, bytes, Math.Min(intLength, _selectedFile.Length));
            return "SUCESS";
        }

        /// <summary>The bytes as upper-case hex text, two characters a byte.</summary>
        public bool ByteToHex(byte[] bytes, out string strHex)
        {
            if (bytes == null)
            {
                strHex = string.Empty;
                return false;
            }
            StringBuilder hex = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                hex.Append(b.ToString("X2"));
            }
            strHex = hex.ToString();
            return true;
        }

        /// <summary>Decodes hex text into the text it holds, dropping the padding zeros.</summary>
        public void ConvertHextStringTOString(string strHex, out string strText)
        {
            strText = Encoding.ASCII.GetString(HexToBytes(strHex)).TrimEnd('\0', ' ');
        }

        private static byte[] HexToBytes(string strHex)
        {
            byte[] bytes = new byte[strHex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(strHex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
    }
}
