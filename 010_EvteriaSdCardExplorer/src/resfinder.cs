/// <summary>
/// Names this assembly for the control's toolbox bitmap (Resources\ToolboxBitmap.png).
/// </summary>
internal class resfinder
{
}
