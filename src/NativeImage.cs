/*
 * Builds an image that acts as a button. A tap fades it to 80% opacity and back, each step taking
 * 150 ms, then runs the bindable Command with CommandParameter. Both are bindable properties, so
 * they can be set from bindings.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace GardeRel {
    public class NativeImage : Image {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(propertyName: nameof(Command), returnType: typeof(ICommand), declaringType: typeof(NativeImage));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(propertyName: nameof(CommandParameter), returnType: typeof(object), declaringType: typeof(NativeImage));
        public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
        public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }

        private ICommand TransitionCommand {
            get {
                // Each read of this property makes a new Command; Initialize reads it once per
                // call.
                return new Command(async () => {
                    // The outer await ends when the dimming ends, because the fade back starts in
                    // ContinueWith and is not awaited, so the command runs while the image is
                    // still fading back.
                    await this.FadeTo(0.8, 150).ContinueWith(async obj => {
                        await this.FadeTo(1, 150);
                    });

                    // With no command bound, the tap still plays the fade.
                    if (Command != null) {
                        Command.Execute(CommandParameter);
                    }
                });
            }
        }

        public NativeImage() {
            Initialize();
        }

        /// <summary>
        /// Each call adds another recognizer, and calling it twice would make one tap fade and run
        /// the command twice.
        /// </summary>
        public void Initialize() {
            GestureRecognizers.Add(new TapGestureRecognizer { Command = TransitionCommand });
        }
    }
}
