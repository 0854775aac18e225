/*
 * Drives a per-part export from the running Tekla model by inserting a component named ExportIFC
 * once for each qualifying part. The window holds an output folder path (filepath) and an optional
 * profile filter (contentPro). Button_Click_1 walks every assembly in the model, and
 * Button_Click_2 walks the current selection, which may hold assemblies or single parts. Both
 * create a timestamped subfolder and hide the window, then, for each part with a non-empty
 * position whose profile passes the filter, select that part alone and insert the component with
 * an output path built from the position. GetProperty is the shared helper that reads the position
 * and profile report properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Model;
using Tekla.Structures.Model.Operations;
using Tekla.Structures.Geometry3d;
using System.IO;
using ContextMenu = System.Windows.Controls.ContextMenu;
using DataGrid = System.Windows.Controls.DataGrid;
using Grid = System.Windows.Controls.Grid;
using Point = Tekla.Structures.Geometry3d.Point;
using MessageBox = System.Windows.MessageBox;

namespace 零件输出IFC
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // The output folder starts as the executable's base directory, so exporting works even
            // if the folder dialog is never used.
            filepath.Text = AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Reads a report property into a local typed as T, passed by ref, and returns it. Only
        /// string, int and double are supported; any other T throws ArgumentException before the
        /// model is queried. The local's starting value ("", 0 or 0.0) is what comes back if the
        /// call does not overwrite it. For example, GetProperty&lt;int&gt;(part, "X") starts from
        /// 0, and Convert.ChangeType only re-boxes a value that is already an int.
        /// </summary>
        public static T GetProperty<T>(ModelObject modelObject, string propertystr)
        {
            // 声明一个变量用于存储属性值
            object propertyValue = null;

            // 使用 switch 根据 T 的类型动态选择不同的属性
           
            switch (Type.GetTypeCode(typeof(T)))
            {
                case TypeCode.String:
                    string stringValue = "";
                    modelObject.GetReportProperty(propertystr, ref stringValue);
                    propertyValue = stringValue;
                    break;
                case TypeCode.Int32:
                    int intValue = 0;
                    modelObject.GetReportProperty(propertystr, ref intValue);
                    propertyValue = intValue;
                    break;
                case TypeCode.Double:
                    double doubleValue = 0.0;
                    modelObject.GetReportProperty(propertystr, ref doubleValue);
                    propertyValue = doubleValue;
                    break;
                default:
                    throw new ArgumentException("Unsupported type parameter.");
            }

            // 返回转换为泛型类型 T 的属性
            return (T)Convert.ChangeType(propertyValue, typeof(T));
        }

        //选择文件
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // This is the WinForms folder dialog used from a WPF window. Cancel or close leaves
            // filepath unchanged.
            var folderBrowserDialog = new FolderBrowserDialog();
            var result = folderBrowserDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Later exports combine this path with a new subfolder name, so the path is read
                // from the text box at click time, not cached.
                filepath.Text = folderBrowserDialog.SelectedPath;
            }
        }

        //按规则导出全模型零件
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                Tekla.Structures.Model.Model model = new Tekla.Structures.Model.Model();
                // The folder name is the model name without its extension followed by 14 digits of
                // local time. For example, model "Plant.db1" gives "Plant" plus the timestamp, so
                // repeated runs more than a second apart write to separate folders.
                string folderName = System.IO.Path.GetFileNameWithoutExtension(model.GetInfo().ModelName) + DateTime.Now.ToString("yyyyMMddHHmmss");
                // If filepath.Text is empty, Path.Combine returns just folderName, which resolves
                // against the process's current directory.
                string folderPath = System.IO.Path.Combine(filepath.Text, folderName);
                if (!System.IO.Directory.Exists(folderPath))
                {
                    // CreateDirectory also creates any missing parent folders in a typed-in path.
                    System.IO.Directory.CreateDirectory(folderPath);
                }
                // The window is hidden during the export loop; if an exception is thrown, the
                // catch reports the message and shows the window again.
                Hide();
                // This UI selector is used only to change the selection in the model view before
                // each insert; the parts to export come from the model selector on the next line.
                var modelObjectSelector = new Tekla.Structures.Model.UI.ModelObjectSelector();
                // Enumerates every assembly in the model, whatever is currently selected.
                var modelobjEnum = model.GetModelObjectSelector().GetAllObjectsWithType(ModelObject.ModelObjectEnum.ASSEMBLY);
                
                while (modelobjEnum.MoveNext())
                {
                    // Objects that are not Assembly instances are skipped without notice.
                    if (modelobjEnum.Current is Tekla.Structures.Model.Assembly assembly)
                    {
                        ModelObject mainPart = assembly.GetMainPart();
                        ArrayList secondaries = assembly.GetSecondaries();

                        // 创建一个列表并添加主零件和副零件
                        ArrayList partsToProcess = new ArrayList();
                        partsToProcess.Add(mainPart);
                        // The main part is processed first, then the secondaries in the order
                        // GetSecondaries returns them.
                        partsToProcess.AddRange(secondaries);
                        // 遍历所有零件
                        foreach (var partObject in partsToProcess)
                        {
                            // Entries that are not Part objects are dropped here.
                            if (partObject is Tekla.Structures.Model.Part part)
                            {
                                string partPosition = GetProperty<string>(part, "PART_POS");
                                string profile = GetProperty<string>(part, "PROFILE");
                                // The position and profile are written for every part, including
                                // parts the checks below then skip.
                                Console.WriteLine("截面：" + partPosition + "---------" + profile.ToString());
                                // GetProperty<string> returns "" when PART_POS is absent, so a
                                // part without a position is skipped.
                                if (!String.IsNullOrEmpty(partPosition))
                                {
                                    // With an empty filter every part passes. Otherwise the match
                                    // is a case-insensitive substring test on the profile: filter
                                    // "hw" matches profile "HW300*300" because "hw300*300"
                                    // contains "hw".
                                    if (String.IsNullOrEmpty(contentPro.Text) || (!String.IsNullOrEmpty(contentPro.Text) && profile.ToLower().Contains(contentPro.Text.ToLower())))
                                    {
                                        // The selection is replaced by this one part immediately
                                        // before Insert, so the component is inserted while only
                                        // this part is selected.
                                        modelObjectSelector.Select(new ArrayList() { part });

                                        ComponentInput componentInput = new ComponentInput();
                                        // A single input point at the origin is the only input
                                        // given to the component.
                                        componentInput.AddOneInputPosition(new Point(0, 0, 0));
                                        Component component = new Component(componentInput);

                                        component.Name = "ExportIFC";
                                        component.Number = -100000;

                                        // The file path is the run folder plus the part position
                                        // with no extension added here. Parts sharing a position
                                        // get the same OutputFile value.
                                        component.SetAttribute("OutputFile", folderPath + @"\" + partPosition);
                                        component.SetAttribute("Format", 0);
                                        component.SetAttribute("ExportType", 2);//模型导出
                                        component.SetAttribute("CreateAll", 0);
                                        component.SetAttribute("Assemblies", 0);
                                        component.SetAttribute("Bolts", 1);
                                        component.SetAttribute("Welds", 1);
                                        component.SetAttribute("SurfaceTreatments", 1);
                                        component.SetAttribute("BaseQuantities", 1);
                                        component.SetAttribute("GridExport", 1);
                                        component.SetAttribute("ReinforcingBars", 1);
                                        component.SetAttribute("PourObjects", 1);
                                        component.SetAttribute("LayersNameAsPart", 1);
                                        component.SetAttribute("PLprofileToPlate", 0);
                                        component.SetAttribute("ExcludeSnglPrtAsmb", 0);
                                        component.SetAttribute("LocsFromOrganizer", 0);

                                        // Insert is called once per qualifying part inside the
                                        // loop, so the number of inserted components equals the
                                        // number of parts that passed both checks.
                                        component.Insert();
                                    }
                                }
                            }
                        }
                    }
                }
                // ShowActivated is set to true before the window reappears after the loop.
                ShowActivated = true;
                Show();
            }
            catch (Exception ex)
            {
                Show();
                // The message box appears after Show, so it is raised with the window visible
                // again.
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Exports from the current model selection instead of the whole model. Selected assemblies
        /// are expanded to their main and secondary parts, and selected single parts are handled
        /// directly. The folder, filter, selection and component settings match Button_Click_1.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            try
            {
                Tekla.Structures.Model.Model model = new Tekla.Structures.Model.Model();
                string folderName = System.IO.Path.GetFileNameWithoutExtension(model.GetInfo().ModelName) + DateTime.Now.ToString("yyyyMMddHHmmss");
                string folderPath = System.IO.Path.Combine(filepath.Text, folderName);
                if (!System.IO.Directory.Exists(folderPath))
                {
                    System.IO.Directory.CreateDirectory(folderPath);
                }
                Hide();
                var modelObjectSelector = new Tekla.Structures.Model.UI.ModelObjectSelector();
                // The parts to export come from whatever the user selected before clicking, not
                // from the whole model.
                var modelobjEnum = modelObjectSelector.GetSelectedObjects();
                while (modelobjEnum.MoveNext())
                {
                    if (modelobjEnum.Current is Tekla.Structures.Model.Assembly assembly)
                    {
                        ModelObject mainPart = assembly.GetMainPart();
                        ArrayList secondaries = assembly.GetSecondaries();

                        // 创建一个列表并添加主零件和副零件
                        ArrayList partsToProcess = new ArrayList();
                        partsToProcess.Add(mainPart);
                        partsToProcess.AddRange(secondaries);
                        // 遍历所有零件
                        foreach (var partObject in partsToProcess)
                        {
                            // The checks and component settings in this branch are the same as in
                            // Button_Click_1's inner loop.
                            if (partObject is Tekla.Structures.Model.Part part)
                            {
                                string partPosition = GetProperty<string>(part, "PART_POS");
                                string profile = GetProperty<string>(part, "PROFILE");
                                Console.WriteLine("截面：" + partPosition + "---------" + profile.ToString());
                                if (!String.IsNullOrEmpty(partPosition))
                                {
                                    if (String.IsNullOrEmpty(contentPro.Text) || (!String.IsNullOrEmpty(contentPro.Text) && profile.ToLower().Contains(contentPro.Text.ToLower())))
                                    {
                                        modelObjectSelector.Select(new ArrayList() { part });

                                        ComponentInput componentInput = new ComponentInput();
                                        componentInput.AddOneInputPosition(new Point(0, 0, 0));
                                        Component component = new Component(componentInput);

                                        component.Name = "ExportIFC";
                                        component.Number = -100000;

                                        component.SetAttribute("OutputFile", folderPath + @"\" + partPosition);
                                        component.SetAttribute("Format", 0);
                                        component.SetAttribute("ExportType", 2);//模型导出
                                        component.SetAttribute("CreateAll", 0);
                                        component.SetAttribute("Assemblies", 0);
                                        component.SetAttribute("Bolts", 1);
                                        component.SetAttribute("Welds", 1);
                                        component.SetAttribute("SurfaceTreatments", 1);
                                        component.SetAttribute("BaseQuantities", 1);
                                        component.SetAttribute("GridExport", 1);
                                        component.SetAttribute("ReinforcingBars", 1);
                                        component.SetAttribute("PourObjects", 1);
                                        component.SetAttribute("LayersNameAsPart", 1);
                                        component.SetAttribute("PLprofileToPlate", 0);
                                        component.SetAttribute("ExcludeSnglPrtAsmb", 0);
                                        component.SetAttribute("LocsFromOrganizer", 0);

                                        component.Insert();
                                    }
                                }
                            }
                        }
                    }
                    else if(modelobjEnum.Current is Tekla.Structures.Model.Part part)
                    {
                        string partPosition = GetProperty<string>(part, "PART_POS");
                        string profile = GetProperty<string>(part, "PROFILE");
                        Console.WriteLine("截面：" + partPosition + "---------" + profile.ToString());
                        if (!String.IsNullOrEmpty(partPosition))
                        {
                            // This uses the same filter rule: an empty contentPro passes
                            // everything, and otherwise a case-insensitive substring of the
                            // profile must match.
                            if (String.IsNullOrEmpty(contentPro.Text) || (!String.IsNullOrEmpty(contentPro.Text) && profile.ToLower().Contains(contentPro.Text.ToLower())))
                            {
                                // Selecting the single part here also replaces the user's
                                // selection, just as in the assembly branch.
                                modelObjectSelector.Select(new ArrayList() { part });

                                ComponentInput componentInput = new ComponentInput();
                                componentInput.AddOneInputPosition(new Point(0, 0, 0));
                                Tekla.Structures.Model.Component component = new Tekla.Structures.Model.Component(componentInput);

                                component.Name = "ExportIFC";
                                component.Number = -100000;

                                component.SetAttribute("OutputFile", folderPath + @"\" + partPosition);
                                component.SetAttribute("Format", 0);
                                component.SetAttribute("ExportType", 2);//模型导出
                                component.SetAttribute("CreateAll", 0);
                                component.SetAttribute("Assemblies", 0);
                                component.SetAttribute("Bolts", 1);
                                component.SetAttribute("Welds", 1);
                                component.SetAttribute("SurfaceTreatments", 1);
                                component.SetAttribute("BaseQuantities", 1);
                                component.SetAttribute("GridExport", 1);
                                component.SetAttribute("ReinforcingBars", 1);
                                component.SetAttribute("PourObjects", 1);
                                component.SetAttribute("LayersNameAsPart", 1);
                                component.SetAttribute("PLprofileToPlate", 0);
                                component.SetAttribute("ExcludeSnglPrtAsmb", 0);
                                component.SetAttribute("LocsFromOrganizer", 0);

                                component.Insert();
                            }
                        }
                    }
                }
                // Reached only when the loop finishes; on an exception the catch writes to the
                // console, shows the window again and reports the message.
                Console.WriteLine("输出完成！！！");
                Show();
            }
            catch (Exception ex)
            {
                // A null InnerException becomes an empty string in the concatenation, so only the
                // message is printed in that case.
                Console.WriteLine(ex.InnerException + ex.Message);
                Show();
                MessageBox.Show(ex.Message);
            }
        }
    }
}
