namespace LorleVo.Utils
{
    public static class AutomationIdExtensions
    {
        /// <summary>
        /// Joins the id, the control's type abbreviation and the part with underscores: "login_button",
        /// "btn", "content_wrap_view" give "login_button_btn_content_wrap_view". An empty type is skipped.
        /// </summary>
        public static string ToAutomationID(this string automationId, string uiType, string controlPart)
        {
            return string.IsNullOrEmpty(uiType)
                ? $"{automationId}_{controlPart}"
                : $"{automationId}_{uiType}_{controlPart}";
        }
    }
}
