/*
 * Turns a computer number, device number and usage count into a braced, dash-separated string
 * whose ASCII bytes are Base64-encoded, and reverses this by decoding and parsing back into a
 * RegistrationCode. GenerateRegistrationCode feeds EncryptString, while DecryptRegistrationCode
 * runs DecryptString and then a regular expression. GetFirstEthernetMacAddress supplies a computer
 * number from the first Ethernet adapter found.
 */
using Landador.RegistrationCodeManager.Service.DataModel;
using System;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;

namespace Landador.RegistrationCodeManager.Service.Shared
{
    public static class RegistrationCodeManagerUtility
    {
        /// <summary>
        /// Return the first ethernet mac address on the computer.
        /// </summary>
        public static string GetFirstEthernetMacAddress()
        {
            // Stays empty when no adapter reports the Ethernet type, and the loop stops at the
            // first match in enumeration order.
            var macAdress = string.Empty;
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    macAdress = nic.GetPhysicalAddress().ToString();
                    break;
                }
            }

            return macAdress;
        }

        /// <summary>
        /// Generate a registration code with device number, computer number (i.e. Mac address of current computer),
        /// and authorised usage count
        /// </summary>
        public static string GenerateRegistrationCode(string computerNumber, string deviceNumber, int authorisedUsageCount)
        {
            // Doubled braces become literal ones, so ("AB12", "SN9", 5) formats to
            // {AB12}-{SN9}-{5}, the shape DecryptRegistrationCode's pattern expects.
            var plainCode = "{{{0}}}-{{{1}}}-{{{2}}}";
            var registrationCode = string.Format(plainCode, computerNumber, deviceNumber, authorisedUsageCount);
            return EncryptString(registrationCode);
        }

        /// <summary>
        /// Decrpyt a registation code string.
        /// </summary>
        public static RegistrationCode DecryptRegistrationCode(string encryptedCode)
        {
            try
            {
                var sPattern = @"{(?<MAC>[0-9a-zA-Z]+)}-{(?<SN>.+)}-{(?<COUNT>-?\d+)}";
                var decryptedCode = DecryptString(encryptedCode);
                var match = Regex.Match(decryptedCode, sPattern);
                var result = new RegistrationCode();

                result.ComputerNumber = match.Groups["MAC"].Value;
                result.DeviceNumber = match.Groups["SN"].Value;
                // If the pattern does not match, the group value is empty, int.Parse throws and
                // the catch returns null; invalid Base64 ends the same way.
                result.AuthorisedUsageCount = int.Parse(match.Groups["COUNT"].Value);
                result.GeneratedRegistrationCode = decryptedCode;

                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Encrypt a string content with Base64 
        /// </summary>
        public static string EncryptString(string content)
        {
            // ASCII turns characters outside its range into question marks, so such input does not
            // survive a round trip.
            byte[] encbuff = System.Text.Encoding.ASCII.GetBytes(content);
            return Convert.ToBase64String(encbuff);
        }

        /// <summary>
        /// Decrypt an encrypted string
        /// </summary>
        public static string DecryptString(string encryptedContent)
        {
            byte[] decbuff = Convert.FromBase64String(encryptedContent);
            return System.Text.Encoding.ASCII.GetString(decbuff);
        }
    }
}
