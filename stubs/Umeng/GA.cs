// Stand-in for the Umeng analytics SDK's GA class: only the pay sources the game names.
namespace Umeng
{
    public class GA
    {
        public enum PaySource
        {
            AppStore, Source1, Source2, Source3, Source4, Source5, Source6, Source7, Source8, Source9, Source10,
            SHOP, WEB
        }
    }
}
