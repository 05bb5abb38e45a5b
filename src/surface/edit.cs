// The project's surface.edit namespace: GameForm imports it, and nothing of it is used here.
namespace surface.edit
{
}
