namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Defines the type of video channel layout
    /// </summary>
    public enum LayoutType
    {
        /// <summary>
        /// Numeric values are explicit so stored or transmitted layouts keep their meaning; add new
        /// layouts only at the end.
        /// </summary>
        OneByOne = 0,
        TwoByOne = 1,
        TwoByTwo = 2,
        ThreeByOne = 3,
        ThreeByTwo = 4,    // three rows by 2 columns
        ThreeByThree = 5,
        FourByOne = 6,
        FourByTwo = 7,
        FourByThree = 8,
        FourByFour = 9
    }
}
