// Stand-in for UniTask (plain): the game only imports its namespace.
namespace Cysharp.Threading.Tasks { }
