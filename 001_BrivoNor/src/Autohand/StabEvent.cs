/*
 * Callback signature pairing a Stabber with a Stabbable.
 */
namespace Autohand
{
    public delegate void StabEvent(Stabber stabber, Stabbable stab);
}
