/*
 * Report button names; LOTTERY, the only one declared, is 0.
 */
namespace GameMessages
{
    public enum ReportButtonName
    {
        LOTTERY,
    }
}
