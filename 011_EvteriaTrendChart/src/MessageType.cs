/*
 * Lists the kinds of message a chart view can be asked to display: errors, questions and warnings.
 */
namespace Evteria.TrendChart
{
    public enum MessageType
    {
        Error, Question, Warning
    }
}
