using LorleVo.SolneTra.BaseSolneTra;
using System;
using Xamarin.Forms;

namespace LorleVo.SolneTra
{
    /// <summary>
    /// Base for library views. Context holds any object, with no type constraint.
    /// </summary>
    public class BaseView : ContentView, IBaseView
    {
        public Object Context {get; set;}
    }
}
