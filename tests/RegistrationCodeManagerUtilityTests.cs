/*
 * Tests the shared registration-code utility: reading the first Ethernet adapter's MAC address,
 * building a code from computer, device and count, reading it back, and the string encoding
 * beneath both. Fixed expected strings pin the exact output, while the round trip ties generation
 * and decryption together.
 */
using Landador.RegistrationCodeManager.Service.Shared;
using System.Linq;
using System.Net.NetworkInformation;
using Xunit;

namespace Landador.RegistrationCodeManager.Service.Tests
{
    /// <summary>
    /// One test for each job of RegistrationCodeManagerUtility, and the codes it can't read.
    /// </summary>
    public class RegistrationCodeManagerUtilityTests
    {
        [Fact]
        public void GetFirstEthernetMacAddressGivesTheFirstEthernetAdapter()
        {
            // The expected value is taken from the live adapters the same way, so the test holds
            // on any machine, and both sides are empty when there is no Ethernet adapter.
            var firstEthernet = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(nic => nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet);
            var macAddress = RegistrationCodeManagerUtility.GetFirstEthernetMacAddress();

            Assert.Equal(firstEthernet?.GetPhysicalAddress().ToString() ?? string.Empty, macAddress);
            // Twelve uppercase hex digits with no separators, or nothing at all.
            Assert.Matches("^([0-9A-F]{12})?$", macAddress);
        }

        [Fact]
        public void GenerateRegistrationCodeIsTheBase64OfComputerDeviceAndCount()
        {
            var code = RegistrationCodeManagerUtility.GenerateRegistrationCode("AABBCCDDEEFF", "SN-42", 5);

            Assert.Equal("e0FBQkJDQ0RERUVGRn0te1NOLTQyfS17NX0=", code);
        }

        [Fact]
        public void DecryptRegistrationCodeReadsAGeneratedCodeBack()
        {
            var code = RegistrationCodeManagerUtility.GenerateRegistrationCode("AABBCCDDEEFF", "SN-42", 5);
            var registrationCode = RegistrationCodeManagerUtility.DecryptRegistrationCode(code);

            Assert.Equal("AABBCCDDEEFF", registrationCode.ComputerNumber);
            Assert.Equal("SN-42", registrationCode.DeviceNumber);
            Assert.Equal(5, registrationCode.AuthorisedUsageCount);
            // The plain text before encoding has each field in braces, joined by hyphens.
            Assert.Equal("{AABBCCDDEEFF}-{SN-42}-{5}", registrationCode.GeneratedRegistrationCode);
        }

        [Theory]
        [InlineData("not base64!")]
        [InlineData("bm90IGEgcmVnaXN0cmF0aW9uIGNvZGU=")]
        public void DecryptRegistrationCodeGivesNullForACodeItCannotRead(string encryptedCode)
        {
            // Unreadable input gives null rather than an exception.
            Assert.Null(RegistrationCodeManagerUtility.DecryptRegistrationCode(encryptedCode));
        }

        [Fact]
        public void DecryptStringGivesBackWhatEncryptStringEncoded()
        {
            // Spaces and a negative number inside the braces pass through unchanged.
            var encrypted = RegistrationCodeManagerUtility.EncryptString("{ABC}-{x y}-{-1}");

            Assert.Equal("e0FCQ30te3ggeX0tey0xfQ==", encrypted);
            Assert.Equal("{ABC}-{x y}-{-1}", RegistrationCodeManagerUtility.DecryptString(encrypted));
        }
    }
}
