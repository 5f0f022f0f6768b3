// The start example: does what Revit does with the add-in, and no more, on the Revit stand-in.
// It reads the manifest, loads the assembly it names and creates the class it names, calls
// OnStartup with a UIControlledApplication, prints the Result and the ribbon that was made, then
// presses one button: creates the button's class from the button's assembly (the loader's proxy)
// and runs it, printing the Result.
// Usage: dotnet run --project example/StartExample [-- <manifest> [<button name>]]
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

var manifestPath = args.Length > 0 ? Path.GetFullPath(args[0]) : FindManifest();
var buttonName = args.Length > 1 ? args[1] : "btnSheetGen";

var addIn = XDocument.Load(manifestPath).Root!.Element("AddIn")!;
var assemblyPath = Path.Combine(Path.GetDirectoryName(manifestPath)!, addIn.Element("Assembly")!.Value.Replace('\\', Path.DirectorySeparatorChar));
var className = addIn.Element("FullClassName")!.Value;
Console.WriteLine($"Manifest {manifestPath}");
Console.WriteLine($"  application {className} in {assemblyPath}");

// The session: Revit's application, with its journal (log) in a folder of this run.
var journalFolder = Directory.CreateTempSubdirectory("AlneNexOneStart").FullName;
var uiApplication = new UIApplication(new Application());
var controlledApplication = new UIControlledApplication(uiApplication);
controlledApplication.ControlledApplication.LogFilename = Path.Combine(journalFolder, "journal.0001.txt");

var application = (IExternalApplication)Activator.CreateInstance(Assembly.LoadFrom(assemblyPath).GetType(className, throwOnError: true)!)!;
Result startup;
try
{
    startup = application.OnStartup(controlledApplication);
}
catch (Exception ex)
{
    Console.WriteLine($"OnStartup threw {ex.GetType().Name}: {ex.Message}");
    startup = Result.Failed;
}
Console.WriteLine($"OnStartup: {startup}");
foreach (var log in Directory.GetFiles(journalFolder, "*.log"))
    foreach (var line in File.ReadLines(log).Where(l => l.Contains("\"ERROR\"")))
        Console.WriteLine($"  logged: {line}");

foreach (var tab in controlledApplication.RibbonTabs)
{
    Console.WriteLine($"Tab {tab}");
    foreach (var panel in controlledApplication.GetRibbonPanels(tab))
    {
        Console.WriteLine($"  Panel {panel.Name}");
        foreach (var button in panel.GetItems().OfType<PushButton>())
            Console.WriteLine($"    {button.Name} \"{button.ItemText.Replace("\n", " ")}\" -> {button.ClassName} (availability {button.AvailabilityClassName})");
    }
}

var pressed = controlledApplication.RibbonTabs.SelectMany(t => controlledApplication.GetRibbonPanels(t)).SelectMany(p => p.GetItems())
    .OfType<PushButton>().FirstOrDefault(b => b.Name == buttonName);
if (pressed == null)
{
    Console.WriteLine($"No button {buttonName} on the ribbon.");
    return 1;
}

// Revit runs a command with a document open.
uiApplication.OpenDocument(new Document("Project1"));
Console.WriteLine($"Pressing {pressed.Name}: {pressed.ClassName} in {pressed.AssemblyName}");
try
{
    var command = (IExternalCommand)Activator.CreateInstance(Assembly.LoadFrom(pressed.AssemblyName).GetType(pressed.ClassName, throwOnError: true)!)!;
    var message = string.Empty;
    var result = command.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());
    Console.WriteLine($"Execute: {result}{(message.Length > 0 ? " (" + message + ")" : "")}");
}
catch (Exception ex)
{
    Console.WriteLine($"Execute threw {ex.GetType().Name}: {ex.Message}");
}
return 0;

static string FindManifest()
{
    for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
    {
        var candidate = Path.Combine(dir.FullName, "out", "addin", "AlneNexOne.addin");
        if (File.Exists(candidate)) return candidate;
    }
    throw new FileNotFoundException("No out/addin/AlneNexOne.addin above " + AppContext.BaseDirectory + "; build the add-in first.");
}
