// Stand-in for the Boo.Lang library, which no registry serves: only the namespace, which three
// scripts name in a using and none of them uses.
namespace Boo.Lang {
}
