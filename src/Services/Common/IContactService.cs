/*
 * Declares actions that take a phone number or a mail address and open a call, SMS, WhatsApp or
 * mail.
 */
namespace Mobility.Services.Common
{
    public interface IContactService
    {
        void dialCall(string number);
        void sendSms(string number);
        void openWhatsapp(string number);

        void sendMail(string mailid);

    }
}
