using System;
using System.Net.Mail;

namespace Calculator.MailUtility
{
    /// <summary>
    /// Utility class used to append "save as eml" method to RM
    /// Использовался утилита для генерации саомого EML письма
    /// </summary>
    public static class MailUtility
    {
        public static void Save(this MailMessage message, string filename, bool addUnsentHeader = true)
        {
            // FileMode.Create overwrites an existing file of the same name.
            using (var filestream = System.IO.File.Open(filename, System.IO.FileMode.Create))
            {
                if (addUnsentHeader)
                {
                    // The writer is not disposed, because that would close filestream before the
                    // message is written.
                    var binaryWriter = new System.IO.BinaryWriter(filestream);

                    // Written before the MailWriter output, so it becomes the first header in the
                    // file.
                    binaryWriter.Write(System.Text.Encoding.UTF8.GetBytes("X-Unsent: 1" + Environment.NewLine));
                }

                // These are non-public framework members. If one is absent, the lookup returns
                // null and the next call throws NullReferenceException.
                var assembly = typeof(SmtpClient).Assembly;

                var mailWriterType = assembly.GetType("System.Net.Mail.MailWriter");

                // Get reflection info for MailWriter contructor

                var mailWriterContructor = mailWriterType.GetConstructor(
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                    null,
                    new[] { typeof(System.IO.Stream) },
                    null);

                // Construct MailWriter object with our FileStream

                var mailWriter = mailWriterContructor.Invoke(new object[] { filestream });

                // Get reflection info for Send() method on MailMessage

                var sendMethod = typeof(MailMessage).GetMethod(
                    "Send",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

                // Call method passing in MailWriter

                sendMethod.Invoke(
                    message,
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                    null,
                    new object[] { mailWriter, true, true },
                    null);

                // Finally get reflection info for Close() method on our MailWriter

                var closeMethod = mailWriter.GetType().GetMethod(
                    "Close",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

                // Call close method

                closeMethod.Invoke(
                    mailWriter,
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                    null,
                    new object[] { },
                    null);
            }
        }
    }
}
