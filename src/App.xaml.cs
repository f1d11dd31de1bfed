using System.Windows;

namespace Void_Buddy;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{ }
