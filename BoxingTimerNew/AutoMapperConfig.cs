/*
 * Builds one shared AutoMapper mapper that copies Audio into AudioVM and Timer into TimerPickerVM.
 * Register sets a flag so later calls keep the first mapper, and Mapper stays null until Register
 * has run.
 */
using System.Drawing;
using System.Linq;
using AutoMapper;
using Xamarin.Forms;

namespace BoxingTimerNew
{
    public static class AutoMapperConfig
    {
        public static IMapper Mapper;

        private static bool _initialized;

        public static void Register()
        {
            if (_initialized)
                return;

            _initialized = true;

            Mapper = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Audio, AudioVM>()
                    .AfterMap((src, dest) => dest.IsDeletable = IsAudioDeletable(src.Name));

                cfg.CreateMap<Timer, TimerPickerVM>()
                    .AfterMap((src, dest) => dest.BackgroundColor = System.Drawing.Color.Transparent);
            }).CreateMapper();
        }

        private static bool IsAudioDeletable(string audioName)
        {
            // An audio is deletable only when no AudioDic entry has the same name.
            return Dictionary.AudioDic.FirstOrDefault(p => p.Name == audioName) == null;
        }
    }
}
