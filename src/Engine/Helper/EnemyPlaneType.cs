namespace Engine.Helper
{
    /// <summary>
    /// The plane number of each kind of plane (the plane_N art and the level files' P,N).
    /// </summary>
    public enum EnemyPlaneType
    {
        etJetBlue = 1, etHeli1, etModern, etUfo1, etJet1, etHugeLasted, etBlackjack, etFrigate, etGreenFrigate, etJet2, etFarseer, etGradius
    }
}
