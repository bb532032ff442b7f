using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.BaseControls.Controls;
using System;
using Xamarin.Forms;
using static System.Net.Mime.MediaTypeNames;

namespace Peldavik.Xamarin.UIControls.EntryControls
{
    public partial class PELDAVIKPasswordControl : DefaultEntryContentViewBase
    {
        #region fields
        /// <summary>
        /// Built once per type load from nameof parts, so the embedded resource path follows the
        /// namespace names. The assembly is taken from PELDAVIKEntryControl, so ShowPass.svg must
        /// be embedded in that control's assembly. Its full name holds spaces and commas, hence the
        /// escaping before it goes into the query string.
        /// </summary>
        private static string defaultShowPasswordValue = $"resource://{nameof(Peldavik)}.{nameof(Xamarin)}.{nameof(UIControls)}.Images.ShowPass.svg?assembly={Uri.EscapeUriString(typeof(PELDAVIKEntryControl).Assembly.FullName)}";
        /// <summary>
        /// Same form as the show icon, pointing at HidePass.svg. Both are the defaults of the
        /// bindable properties below.
        /// </summary>
        private static string defaultHidePasswordValue = $"resource://{nameof(Peldavik)}.{nameof(Xamarin)}.{nameof(UIControls)}.Images.HidePass.svg?assembly={Uri.EscapeUriString(typeof(PELDAVIKEntryControl).Assembly.FullName)}";
        #endregion

        #region bindingProperties

        /// <summary>
        /// Set the Password Show image icon
        /// </summary>
        public static readonly BindableProperty PasswordShowTextImageSourceProperty = BindableProperty.Create(nameof(PasswordShowTextImageSource), typeof(string), typeof(PELDAVIKPasswordControl),
                        defaultValue: defaultShowPasswordValue, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Set the Password hide image icon
        /// </summary>
        public static readonly BindableProperty PasswordHideTextImageSourceProperty = BindableProperty.Create(nameof(PasswordHideTextImageSource), typeof(string), typeof(PELDAVIKPasswordControl),
                        defaultValue: defaultHidePasswordValue, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Set the password entry icon has error or not
        /// </summary>
        public static readonly BindableProperty PasswordIsErrorProperty = BindableProperty.Create(nameof(PasswordIsError), typeof(bool), typeof(PELDAVIKPasswordControl),
                        defaultValue: false, defaultBindingMode: BindingMode.TwoWay);
        #endregion


    }
}
