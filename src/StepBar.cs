using System.Drawing;

namespace solmeLio
{
    /// <summary>
    /// Step types painted by arStepBar.
    /// </summary>
    public class StepBar
    {
        public enum eActiveState
        {
            DeActive,
            ActiveColor
        }

        /// <summary>
        /// One step box. A second colour of Transparent fills the box flat, and the border is drawn
        /// only while BorderSize is above 0.
        /// </summary>
        public class StepDef
        {
            public string Title { get; set; } = string.Empty;
            public Font Font { get; set; }
            public eActiveState ActiveState { get; set; } = eActiveState.DeActive;
            public Color ActiveColor { get; set; } = Color.Lime;
            public Color ActiveColor2 { get; set; } = Color.Transparent;
            public Color DeActiveColor { get; set; } = Color.DimGray;
            public Color DeActiveColor2 { get; set; } = Color.Transparent;
            public Color BorderColor { get; set; } = Color.Black;
            public int BorderSize { get; set; } = 0;
        }
    }
}
