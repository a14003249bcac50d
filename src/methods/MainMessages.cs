/*
 * Holds the fixed Persian texts the Touch API gives customers; as const strings they are copied
 * into each calling assembly at build time, so callers see an edit only after they are rebuilt.
 */
namespace SelreRen.methods
{
    /// <summary>The Touch API's messages to the customer.</summary>
    public static class MainMessages
    {
        public const string isInvalidMobileNumber = "شماره موبایل معتبر نیست";
        public const string notFound_Or_ApprovedCustomer = "مشتری با این شماره موبایل یافت نشد یا تایید نشده است";
        public const string invalidActiveCode = "کد فعال سازی نامعتبر است";
        public const string successfulVerifyActiveCode = "کد فعال سازی با موفقیت تایید شد";
        public const string invalidSettingObject523 = "تنظیم گروه مشتریان (523) یافت نشد";
    }
}
