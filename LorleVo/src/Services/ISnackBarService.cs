/*
 * Snack bar contract; ShowMessage defaults to duration 2000, empty action text and no callback.
 */
using System;

namespace LorleVo.Services
{
    public interface ISnackBarService
    {
        void ShowMessage(string message, int duration = 2000, string actionText = "", Action<object> action = null);

        void DismissSnackBar();
    }
}
