// Stand-in for the host shell's editor interfaces (LANNOLOR.SetupEditorEx.Gui and the MFC view
// interface) that the program loading this editor hands in. Declarations only.
using System.Windows.Forms;

namespace LANNOLOR.SetupEditorEx.Gui
{
    public interface IHelpProvider
    {
        bool GetHelpID(Control ctrl, ref int helpID);
    }

    public interface ILannolorSeEditorHost
    {
        void OnDataChanged(bool modified);
    }

    public interface ILannolorSeEditor
    {
        ILannolorSeEditorHost Host { get; set; }
        bool OnCloseDocument();
        bool OnNewDocument();
        bool OnOpenDocument(string filePath);
        bool OnSaveDocument(string filePath);
        void Undo();
        void Redo();
    }
}

namespace Microsoft.VisualC.MFC
{
    public interface IView
    {
        void OnActivateView(bool activate);
        void OnInitialUpdate();
        void OnUpdate();
    }
}

namespace LANNOLOR.Generic
{
    /// <summary>A place on a network: what a filter error or a cross section points at.</summary>
    public interface ILocation
    {
    }
}

namespace LANNOLOR.DHIfl
{
    /// <summary>Stand-in for the host's import base class; the licence wrapper only creates one.</summary>
    public class LANNOLORImportBase
    {
    }
}
