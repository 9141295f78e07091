namespace FortumoPay
{
}
