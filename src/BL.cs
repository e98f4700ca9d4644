namespace Welnetec.Droid.BL
{
}
