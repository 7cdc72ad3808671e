/*
 * Three enums, each with five levels from None to Extreme, whose members take the default
 * underlying values 0 through 4.
 */
namespace EApp.Web.Common
{
    public enum BackgroundNoiseLevel
    {
        None,
        Low,
        Medium,
        High,
        Extreme
    }
    public enum FontWarpFactor
    {
        None,
        Low,
        Medium,
        High,
        Extreme,
    }

    public enum LineNoiseLevel
    {
        None,
        Low,
        Medium,
        High,
        Extreme
    }
}
