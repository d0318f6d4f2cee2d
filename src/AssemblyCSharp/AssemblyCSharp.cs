namespace AssemblyCSharp
{
	/// <summary>
	/// The namespace of Unity's class template, which Game5 imports; no shown script puts a class in
	/// it, so this empty type keeps it declared.
	/// </summary>
	internal static class AssemblyCSharpNamespace
	{
	}
}
