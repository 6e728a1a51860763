/// <summary>
/// Pairs a PassiveAbility with a flag recording whether it has been applied. The flag starts false
/// and changes only through isApplied. ReleaseSelf drops the ability reference and leaves the flag
/// unchanged.
/// </summary>
public sealed class DynamicPassiveAbilitySet {

    private PassiveAbility  _ability;
    private bool            _isApplied;

    //==========================================================================================

    public DynamicPassiveAbilitySet( PassiveAbility ability ) {

        _ability    = ability;
        _isApplied  = false;
    }

    //==========================================================================================

    public PassiveAbility ability {
        get { return _ability; }
    }

    public bool isApplied {
        get { return _isApplied; }
        set { _isApplied = value; }
    }

    public void ReleaseSelf() {

        _ability    = null;
    }
}
