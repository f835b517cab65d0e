/*
 * Builds a price-request letter for a calculation. It computes the chosen configuration and writes
 * the calculation to a timestamped .xls file. It then composes a plain-text message that names the
 * configuration and unit count, attaches the spreadsheet, saves the message as an .eml file in the
 * current directory and returns that path.
 */
using Calculator.ConfigurationsCalculation;
using Calculator.Exports;
using Calculator.Model;
using System;
using System.IO;
using System.Net.Mail;

namespace Calculator.MailUtility
{
    class SendLetter
    {
        public SendLetter()
        {

        }
        ~SendLetter()
        {

        }

        public string Send(CalculatorModel calc, string namefile, string from, string to, string subject)
        {
            var currect_path = Directory.GetCurrentDirectory();
            // The spreadsheet path is relative, so the file lands in the working directory, and
            // the timestamp to the second keeps repeated sends apart.
            var xlsPath = namefile + "_" + DateTime.Now.ToString("ddMM_yyyy_HHmmss") + ".xls";

            ConfigsCalculation cc = new ConfigsCalculation();
            Configuration conf = cc.CreateConfiguration(calc.Groups, calc.Systems, calc.DiskSpace);
            ExcelFile file = new ExcelFile();
            file.Create(calc, xlsPath);

            string name_configure = "";
            int lastDigit = conf.Count;

            // Picks the Russian word form for the count. 11 is handled on its own, two-digit
            // counts use their last digit, a last digit of 1 gives "штуки" and anything else gives
            // "штук". For example, 21 gives "штуки" while 11 and 25 give "штук"; one- and
            // three-digit counts compare the whole number, so 1 gives "штуки" and 101 gives
            // "штук".
            if (conf.Count == 11)
            {
                name_configure = "штук";
            }
            else
            {
           
                if (conf.Count.ToString().Length==2)
                {
                    lastDigit = conf.Count - (conf.Count / 10) * 10;
                }
                if (lastDigit == 1)
                {
                    name_configure = "штуки";
                }
                else
                {
                    name_configure = "штук";
                }

            }

            MailMessage message = new MailMessage(from, to, subject,
             "Прошу Вас предоставить цены на конфигурацию\r\nВидеосервер " + conf.Name + " в количестве " +
             conf.Count + " " + name_configure + ",\r\nсогласно прилагаемым расчетам.\r\n\r\nРасчеты во вложении.");

            message.IsBodyHtml = false;
            message.Attachments.Add(new Attachment(xlsPath));

            // The .eml name carries no timestamp, so a later send with the same name targets the
            // same path.
            string absolut_path = currect_path + "//" + namefile + ".eml";
            MailUtility.Save(message, absolut_path, true);
            // Disposing the message closes the attachment, so the spreadsheet is not left locked.
            message.Dispose();
            
            return absolut_path;
        }
    }
}
