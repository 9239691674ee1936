/*
 * Reward kinds. CreditJackpotData counts every member from IphonePiece on as a piece, so the order
 * matters.
 */
namespace Ixberex
{
    public enum PropertyType
    {
        Coin,
        CoinBagPiece,
        IphonePiece,
        TvPiece,
        IphoneSuperPiece,
        TvSuperPiece
    }
}
