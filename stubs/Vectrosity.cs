// Stand-in for the Vectrosity line library, which the scripts only name in a using.
namespace Vectrosity {
}
