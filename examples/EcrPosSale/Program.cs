// Example caller of the payment-terminal driver: one sale through the C-style wrapper.
//   mono EcrPosSale.exe <host:port> <amount in minor units>
using System;
using System.Runtime.CompilerServices;
using EcrPosDriver.NET.Lib.CStyle;

namespace EcrPosSale
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: EcrPosSale <host:port> <amount in minor units>");
                return 2;
            }
            // Mono runs the wrapper's module initializer (which serves the driver and IKVM from its
            // resources) only once one of its classes is initialized, which is too late; .NET Framework
            // runs it on the module's first use.
            RuntimeHelpers.RunModuleConstructor(typeof(CNcrPosDriver).Module.ModuleHandle);
            var code = CNcrPosDriver.CNcrPosDriver_CreateTransactionSync(args[0], int.Parse(args[1]));
            Console.WriteLine(code == 0 ? "0: OK" : code + ": " + CNcrPosDriver.CNcrPosDriver_GetErrorMessage(code));
            return 0;
        }
    }
}
