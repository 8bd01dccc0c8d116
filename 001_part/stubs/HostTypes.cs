// Stand-ins for the CAD host's native types. The library only holds pointers to them and hands
// them on, so they are empty here.

struct IPropInteractionInterface
{
}

struct ParamCoordinator
{
}
