// Stand-in of the host program (Revit) at start and close: it reads an add-in's .addin manifest,
// loads the assembly, creates the application class and calls OnStartup with the start application,
// prints the ribbon and the panes the add-in made, runs the commands named on the command line
// (and then the external events they raised, as Revit does when idle), and calls OnShutdown.
//
//   RevitHost <manifest.addin> [command class name ...]
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: RevitHost <manifest.addin> [command class name ...]");
                return 2;
            }

            string manifest = Path.GetFullPath(args[0]);
            XElement addIn = XDocument.Load(manifest).Root.Elements("AddIn").First(e => (string)e.Attribute("Type") == "Application");
            string assemblyPath = Path.Combine(Path.GetDirectoryName(manifest), (string)addIn.Element("Assembly"));
            string className = (string)addIn.Element("FullClassName");
            Console.WriteLine($"Add-in {(string)addIn.Element("Name")} ({(string)addIn.Element("AddInId")}): {className} in {assemblyPath}");

            Assembly assembly = Assembly.LoadFrom(assemblyPath);
            UIControlledApplication controlled = new UIControlledApplication();
            IExternalApplication application;
            try
            {
                application = (IExternalApplication)Activator.CreateInstance(assembly.GetType(className, true));
            }
            catch (Exception ex)
            {
                Console.WriteLine($"The add-in could not be created: {(ex.InnerException ?? ex).GetType().Name}: {(ex.InnerException ?? ex).Message}");
                return 1;
            }

            Result started = application.OnStartup(controlled);
            Console.WriteLine($"OnStartup: {started}");
            PrintRibbon(controlled);
            if (controlled.GetRegisteredPanes().Count == 0)
                Console.WriteLine("Panes: none");
            foreach (DockablePane pane in controlled.GetRegisteredPanes())
                Console.WriteLine($"Pane \"{pane.GetTitle()}\" {pane.Id.Guid}: shows {pane.Data.Content?.GetType().FullName ?? "nothing"}, {(pane.IsShown() ? "shown" : "hidden")}");

            Document document = new Document();
            UIApplication uiApplication = new UIApplication(controlled, new UIDocument(document));
            foreach (string command in args.Skip(1))
                RunCommand(assembly, command, uiApplication);

            Console.WriteLine($"OnShutdown: {application.OnShutdown(controlled)}");
            return 0;
        }

        private static void PrintRibbon(UIControlledApplication controlled)
        {
            if (controlled.GetRibbonTabNames().All(tab => controlled.GetRibbonPanels(tab).Count == 0))
                Console.WriteLine("Ribbon: nothing made");
            foreach (string tab in controlled.GetRibbonTabNames())
            {
                foreach (RibbonPanel panel in controlled.GetRibbonPanels(tab))
                {
                    Console.WriteLine($"Ribbon {tab} / {panel.Name}");
                    foreach (RibbonItem item in panel.GetItems())
                        Console.WriteLine($"  {item.ItemText} -> {(item as PushButton)?.ClassName}");
                }
            }
        }

        /// <summary>
        /// The add-in's types that load here; a type whose base or fields are missing is skipped.
        /// </summary>
        private static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null).ToArray();
            }
        }

        /// <summary>
        /// As a push button does: the command's class by its full or short name, asked first
        /// whether it is available.
        /// </summary>
        private static void RunCommand(Assembly assembly, string name, UIApplication uiApplication)
        {
            Type type = assembly.GetType(name) ?? LoadableTypes(assembly).FirstOrDefault(t => t.Name == name);
            if (type == null || !typeof(IExternalCommand).IsAssignableFrom(type))
            {
                Console.WriteLine($"Command {name}: no such command");
                return;
            }

            object command = Activator.CreateInstance(type);
            if (command is IExternalCommandAvailability availability && !availability.IsCommandAvailable(uiApplication, new CategorySet()))
            {
                Console.WriteLine($"Command {type.FullName}: not available");
                return;
            }

            string message = "";
            Result result;
            try
            {
                result = ((IExternalCommand)command).Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());
            }
            catch (Exception ex)
            {
                // As Revit does, a command that throws is reported as failed with the exception's message.
                result = Result.Failed;
                message = ex.GetType().Name + ": " + ex.Message;
            }
            Console.WriteLine($"Command {type.FullName}: {result}{(string.IsNullOrEmpty(message) ? "" : " (" + message + ")")}");
            int handled = ExternalEvent.ExecutePending(uiApplication);
            if (handled > 0)
                Console.WriteLine($"  external events run: {handled}");
        }
    }
}
