/*
 * Registers the @date helper, which parses its first argument as a date and writes it in the
 * format given as the second argument, or ddMMyyyy; any error writes nothing.
 */
using HandlebarsDotNet;
using System;

namespace SQLNotify.App
{
    public static class HandlebarsHelper
    {
        public static void Init()
        {
            Handlebars.RegisterHelper("@date", (writer, context, arguments) => 
            {
                try
                {
                    var format = "ddMMyyyy";
                    var date = DateTime.Parse((string)arguments[0]);

                    if (arguments.Length == 2)
                        format = (string)arguments[1];

                    writer.Write(date.ToString(format));
                }
                catch { }
            });
        }
    }
}
