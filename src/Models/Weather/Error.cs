namespace Mobility.Models.Weather
{
    /// <summary>
    /// Base for weather replies, with an overridable string message.
    /// </summary>
    public class Error
    {
        public virtual string message { get; set; }
    }
}
