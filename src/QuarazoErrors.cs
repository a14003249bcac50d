/*
 * Names numeric error codes with fixed, explicit values starting at 2, so default(QuarazoErrors),
 * which is 0, has no name.
 */
namespace SelreRen
{
    public enum QuarazoErrors
    {
        InvalidCPUID = 2,
        ExpiredTablet = 3,
        ExpiredRequest = 4,
        InvalidProductKey = 5,
        InvalidAdminPassword = 6,
        NoAnbarsDefined = 7,
        NoCustActToShow = 8,
        TableIsEmpty = 9,
        CodeError = 10,
        AlreadyActivatedWiththeSameCPUID = 11,
        AlreadyActivatedWithDifferentCPUID = 12,
        CategoryTypeError = 13, //نوع گروه نامعتبر
        InvalidVisitor = 14, //مشخصات ویزیتور نامعتبر است
        /// <summary>
        /// Value 15 is skipped, so casting 15 yields an unnamed value.
        /// </summary>
        Timeout = 16,
        SQLConnection = 17,
        
    }
}
