// Stand-in for the Mgl I18n localizer (Mgl.I18n): the keys are the source text, so __ answers the
// key itself, formatted with string.Format when arguments are given.
namespace Mgl
{
    public class I18n
    {
        public static readonly I18n Instance = new I18n();

        I18n()
        {
        }

        public string __(string key, params object[] args)
        {
            return args != null && args.Length > 0 ? string.Format(key, args) : key;
        }
    }
}
