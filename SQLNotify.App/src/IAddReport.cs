using SQLNotify.App.DB;

namespace SQLNotify.App
{
    /// <summary>
    /// What the caller of the report dialog reads after it closes.
    /// </summary>
    public interface IAddReport
    {
        bool SuccessForm { get; }

        Report Report { get; set; }
    }
}
