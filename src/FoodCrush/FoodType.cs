namespace FoodCrush
{
    /// <summary>
    /// The foods of the board. The first six are in score order: their values index
    /// ScoreManager's scores, the score bars and GameMechanics.generalTiles. EMPTY marks a cell
    /// outside the board and NULL no type at all.
    /// </summary>
    public enum FoodType
    {
        /// <summary>Blue: vitamins.</summary>
        VIT = 0,
        /// <summary>Green: fibres.</summary>
        FIB = 1,
        /// <summary>Red: proteins.</summary>
        PRO = 2,
        /// <summary>Yellow: carbohydrates.</summary>
        CAR = 3,
        /// <summary>White: water, scored on its own bar.</summary>
        WAT = 4,
        /// <summary>Candy and fat.</summary>
        DOC = 5,
        EMPTY = 6,
        NULL = 7
    }
}
