using Landador.RegistrationCodeManager.Service.Shared;
using System;

namespace Landador.RegistrationCodeManager.Example
{
    /// <summary>
    /// One short example program that uses RegistrationCodeManagerUtility.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// With DEVICE and COUNT, generate a registration code for this computer and read it back;
        /// with CODE, read the given code back.
        /// </summary>
        public static int Main(string[] args)
        {
            var code = args.Length == 1 ? args[0] : null;
            if (args.Length == 2 && int.TryParse(args[1], out var count))
            {
                var computerNumber = RegistrationCodeManagerUtility.GetFirstEthernetMacAddress();
                code = RegistrationCodeManagerUtility.GenerateRegistrationCode(computerNumber, args[0], count);
                Console.WriteLine("Computer number: " + computerNumber);
                Console.WriteLine("Registration code: " + code);
            }
            else if (code == null)
            {
                Console.Error.WriteLine("Usage: dotnet run --project example -- DEVICE COUNT | CODE");
                return 2;
            }

            var registrationCode = RegistrationCodeManagerUtility.DecryptRegistrationCode(code);
            if (registrationCode == null)
            {
                Console.WriteLine(code + " is not a valid registration code.");
                return 1;
            }

            Console.WriteLine("Read back: computer number " + registrationCode.ComputerNumber
                + ", device number " + registrationCode.DeviceNumber
                + ", authorised usage count " + registrationCode.AuthorisedUsageCount);
            return 0;
        }
    }
}
