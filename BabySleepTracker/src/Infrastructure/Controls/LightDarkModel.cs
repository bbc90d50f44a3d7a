/*
 * Immutable pair of colours, one for the light theme and one for the dark; the parameterless form
 * gives white for light and black for dark.
 */
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls {
    public sealed class LightDarkModel {
        public LightDarkModel() {
            this.Light = Color.White;
            this.Dark = Color.Black;
        }

        public LightDarkModel(string lightHex, string darkHex) : this(Color.FromHex(lightHex), Color.FromHex(darkHex)) {
        }

        public LightDarkModel(Color light, Color dark) {
            this.Light = light;
            this.Dark = dark;
        }
        public Color Light { get; }
        public Color Dark { get; }
    }
}
