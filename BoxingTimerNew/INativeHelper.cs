using System.Globalization;

namespace BoxingTimerNew
{
    /// <summary>
    /// Platform-specific services used from shared code: audio, screen wake, culture and
    /// connectivity.
    /// </summary>
    public interface INativeHelper
    {
        /// <summary>
        /// Выйти из фоновой службы и закрыть приложение
        /// </summary>
        void CloseApp();

        bool PlayAudioFile(string fileName);

        void KeepScreenOn(bool isKeep);

        CultureInfo GetCurrentCultureInfo();

        bool IsOnline();
    }
}
