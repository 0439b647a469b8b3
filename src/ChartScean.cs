namespace solmeLio
{
    /// <summary>
    /// What arTrendChart paints: Normal is the chart alone, the Test scenes draw demos, and the
    /// message scenes show SceanParam.Text.
    /// </summary>
    public enum ChartScean
    {
        Normal,
        TestGraph,
        TestLabel,
        Message,
        OverlayMessage,
        TestMessage
    }
}
