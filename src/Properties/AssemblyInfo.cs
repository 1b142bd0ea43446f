using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("680xAssembler")]
[assembly: AssemblyDescription("Motorola 6800 and 6809 assembler")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("TorteNix")]
[assembly: AssemblyProduct("680x Assembler")]
[assembly: AssemblyCopyright("Copyright Sam Porter (c) 2014")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("680xAssembler.Tests")]
