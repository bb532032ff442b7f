/*
 * A ContentView base for the library's components that implements IBaseView's Context as a plain
 * auto-property.
 */
using LorleVo.Components.BaseComponents;
using System;
using Xamarin.Forms;

namespace LorleVo.Components
{
    public class BaseView : ContentView, IBaseView
    {
        public Object Context {get; set;}
    }
}
