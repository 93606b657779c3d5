/*
 * Resolves the platform path service once and exposes its common path as a settable static.
 */
using Xamarin.Forms;

namespace BoxingTimerNew
{
    public static class Config
    {
        private static readonly IPath PathService;        

        public static string CommonPath { get; set; }

        static Config()
        {
            PathService = DependencyService.Get<IPath>(DependencyFetchTarget.GlobalInstance);
            CommonPath = PathService.GetCommonPath;
        }        
    }
}
