/*
 * Drives the export dialog for the one point cloud instance given when the view model is built.
 * The constructor loads ImportConfigurations from PointKitConfiguration.xml in the configuration
 * folder, and Init fills in defaults if none were found. ExportCommand runs OnExport, which asks for a file name, raises
 * Cancel, builds a section filter, reads points at the chosen density and hands them to one of
 * three writers picked by file extension. After a successful write it either shows a message or
 * loads the shared IdlePointCloudEventHandler with the file path and configuration, then raises
 * its external event so the file is opened as a family.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.PointClouds;
using Autodesk.Revit.UI;
using AlneNex.One.PointKit.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using Support;
using netDxf;
using Point = netDxf.Entities.Point;

namespace AlneNex.One.PointKit.ViewModels
{
    /// <summary>
    /// Holds the checkbox, density and configuration state bound by the export window; OnExport
    /// reads this state only after the user confirms a file name.
    /// </summary>
    public class ExportWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Flag to indicate that point will export
        /// </summary>
        private bool _isExportPoints = true;

        /// <summary>
        /// Flag to indicate that mesh will export
        /// </summary>
        private bool _isExportMesh = true;

        /// <summary>
        /// Flat to indicate that file will be open after export
        /// </summary>
        private bool _isOpenFamilyAfterExport = true;

        /// <summary>
        /// All settings options
        /// </summary>
        private ImportConfigurations _configurations;

        /// <summary>
        /// Point density option
        /// </summary>
        private string _selectedExportPointDensityOptions = PointDensityOptions.High;

        /// <summary>
        /// Point cloud to export
        /// </summary>
        private readonly PointCloudInstance _pointCloudInstance;
        
        /// <summary>
        /// Cancel event
        /// </summary>
        private Action _cancel = () => { };

        /// <summary>
        /// Fixed list of the three density choices. OnExport recognises only these three values, so
        /// any other string in SelectedExportPointDensityOptions means no points are read and
        /// nothing is written.
        /// </summary>
        private List<string> _exportPointDensityOptions = new List<string>
        {
            PointDensityOptions.High,
            PointDensityOptions.Medium,
            PointDensityOptions.Low
        };

        public ExportWindowViewModel(PointCloudInstance pointCloudInstance)
        {
            this._pointCloudInstance = pointCloudInstance;
            // If this yields null, Init below replaces it with defaults, so Configurations is
            // non-null once the constructor returns.
            this.Configurations = XMLUtility.DeserialiseInfo<ImportConfigurations>(Path.Combine(AppSettings.ConfigurationFolder, "PointKitConfiguration.xml"));
            Init();
        }

        /// <summary>
        /// Lock-free add and remove: each accessor reads the current delegate, builds the combined
        /// or reduced delegate and swaps it in only if no other thread changed _cancel meanwhile;
        /// otherwise it retries with the newer value. Because _cancel starts as a private no-op
        /// that no subscriber holds, it never becomes null and can be invoked directly.
        /// </summary>
        public event Action Cancel
        {
            add
            {
                Action previous;
                Action current = this._cancel;
                do
                {
                    previous = current;
                    Action combine = previous + value;
                    current = System.Threading.Interlocked.CompareExchange(ref this._cancel, combine, previous);
                }
                while ((object)current != (object)previous);
            }
            remove
            {
                Action previous;
                Action current = this._cancel;
                do
                {
                    previous = current;
                    Action removed = previous - value;
                    current = System.Threading.Interlocked.CompareExchange(ref this._cancel, removed, previous);
                }
                while ((object)current != (object)previous);
            }
        }

        public ImportConfigurations Configurations
        {
            get => _configurations;
            set
            {
                // Compares by reference, so assigning a different object with equal contents still
                // raises PropertyChanged.
                if (this._configurations == value)
                {
                    return;
                }
                this._configurations = value;
                this.OnPropertyChanged(() => this.Configurations);
            }
        }
        
        public bool IsExportPoints
        {
            get => _isExportPoints; set
            {
                if (_isExportPoints == value)
                    return;
                _isExportPoints = value;
                OnPropertyChanged("IsExportPoints");
            }
        }
        
        public bool IsExportMesh
        {
            get => _isExportMesh; set
            {
                if (_isExportMesh == value)
                    return;
                _isExportMesh = value;
                OnPropertyChanged("IsExportMesh");
            }
        }

        public bool IsOpenFamilyAfterExport
        {
            get => _isOpenFamilyAfterExport; set
            {
                if (_isOpenFamilyAfterExport == value)
                    return;
                _isOpenFamilyAfterExport = value;
                OnPropertyChanged("IsOpenFamilyAfterExport");
            }
        }
        
     
        public List<string> ExportPointDensityOptions
        {
            get { return _exportPointDensityOptions; }
            set { _exportPointDensityOptions = value; }
        }

        public string SelectedExportPointDensityOptions
        {
            get => _selectedExportPointDensityOptions;
            set
            {
                if (_selectedExportPointDensityOptions == value)
                    return;
                _selectedExportPointDensityOptions = value;
                this.OnPropertyChanged(() => this.SelectedExportPointDensityOptions);
            }
        }

        /// <summary>
        /// A new CommandBase is built on every read of this property.
        /// </summary>
        public CommandBase ExportCommand => new CommandBase(this.OnExport);

        public CommandBase CancelCommand => new CommandBase(this.OnCancel);

        /// <summary>
        /// Export the point cloud to a dxf, pts or xyz file
        /// </summary>
        private void OnExport()
        {
            try
            {
                PluginContext.LoggerInstance.Log("Start OnExport");
                if (this._pointCloudInstance != null)
                {
                    var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                    // Points only: the three-entry filter applies, and FilterIndex 2 (one-based)
                    // then preselects the .pts entry, matching DefaultExt.
                    if (IsExportPoints && !IsExportMesh)
                    {
                        saveFileDialog.Filter = "DXF file(*.dxf)| *.dxf|ASCII point cloud file (*.pts)|*.pts|ASCII point cloud file (*.xyz)|*.xyz";
                        saveFileDialog.DefaultExt = "pts";
                    }
                    else
                    {
                        // Reached whenever the mesh box is ticked. With neither box ticked, the
                        // dialog keeps its default empty filter.
                        if (IsExportMesh || (IsExportPoints && IsExportMesh))
                        {
                            saveFileDialog.Filter = "DXF file (*.dxf)|*.dxf";
                            saveFileDialog.DefaultExt = "dxf";
                        }
                    }
                    saveFileDialog.FilterIndex = 2;
                    saveFileDialog.RestoreDirectory = true;
                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Cancel subscribers are notified before any export work begins, so the
                        // steps below run after they have acted.
                        _cancel();

                        // Set back MSBuilderView to Modeling Tab
                        var mainUi = IdlePointCloudEventHandler.Instance.MainWindow;
                        if (mainUi != null)
                        {
                            bool settingBack = WpfUltility.SwitchTabToModeling(IdlePointCloudEventHandler.Instance.MainWindow);
                        }

                        // Extension without the dot, in lower case; for example, scan.PTS gives
                        // "pts". Anything other than "pts" or "dxf" goes to the XYZ writer.
                        string fileExtension = Path.GetExtension(saveFileDialog.FileName).Replace(".", "").ToLowerInvariant();
                       
                        // A null filter from the default alignment triggers a second attempt with
                        // BoundingBoxAxisAlignment.Edge_Min. The result, null or not, is passed on
                        // to GetPoints.
                        PointCloudFilter filter = ExportPointReader.Instance
                            .CreatePointCloudFilterBySection(_pointCloudInstance);
                        if (filter == null)
                        {
                            filter = ExportPointReader.Instance
                                .CreatePointCloudFilterBySection(_pointCloudInstance, BoundingBoxAxisAlignment.Edge_Min);
                        }

                        PointCollection pts = null;


                        // The three densities pass the same first two arguments to GetPoints and
                        // differ only in the last one.
                        if (SelectedExportPointDensityOptions == PointDensityOptions.High)
                        {
                            pts = ExportPointReader.Instance.GetPoints(_pointCloudInstance, filter, 0.01, 90000);
                        }
                        else if (SelectedExportPointDensityOptions == PointDensityOptions.Medium)
                        {
                            pts = ExportPointReader.Instance.GetPoints(_pointCloudInstance, filter, 0.01, 250000);
                        }
                        else if (SelectedExportPointDensityOptions == PointDensityOptions.Low)
                        {
                            pts = ExportPointReader.Instance.GetPoints(_pointCloudInstance, filter, 0.01, 999999);
                        }

                        // A null collection, because no density matched or GetPoints returned
                        // null, ends the export without any message.
                        if (pts != null)
                        {
                            bool isExported = false;
                            if (fileExtension == "pts")
                            {
                                // PTS output is never opened as a family, so the flag is forced
                                // off; the setter also notifies the view, so its checkbox changes
                                // too.
                                IsOpenFamilyAfterExport = false;
                                // Write File
                                isExported = WritePtsFile(saveFileDialog.FileName, pts, _pointCloudInstance.GetTransform());

                            }
                            else if (fileExtension == "dxf")
                            {
                                isExported = WriteDXFFile(saveFileDialog.FileName, pts);
                            }
                            else
                            {
                                // XYZ output is treated like PTS: family opening is forced off
                                // before writing.
                                IsOpenFamilyAfterExport = false;
                                isExported = WriteXYZFile(saveFileDialog.FileName, pts, _pointCloudInstance.GetTransform());
                            }


                            // After a successful write with family opening off (always the case
                            // for PTS and XYZ), the OPEN_POINT_CLOUD_FAMILIES message is shown
                            // instead.
                            if (isExported)
                            {
                                if (IsOpenFamilyAfterExport == false)
                                {
                                    bool result = WpfUltility.ShowMessage(AlneNexOneMessageIds.OPEN_POINT_CLOUD_FAMILIES,
                                        IdlePointCloudEventHandler.Instance.MainWindow);
                                }
                            }

                            // The handler is configured entirely through properties on its
                            // singleton, so all of them are set before Raise. IsLocked receives
                            // the configured lock setting.
                            if (IsOpenFamilyAfterExport && isExported)
                            {
                                // Ready to open family doc and associate
                                IdlePointCloudEventHandler.Instance.OpenFamilyDoc = true;

                                IdlePointCloudEventHandler.Instance.FileNamePath = saveFileDialog.FileName;
                                IdlePointCloudEventHandler.Instance.AssociatedPerFamilyName = Configurations.AssociatedPerFamily;
                                IdlePointCloudEventHandler.Instance.IsFixToCamera = Configurations.IsFixToCameras;
                                IdlePointCloudEventHandler.Instance.IsLocked = Configurations.IsLocked;
                                IdlePointCloudEventHandler.Instance.PerFamilyTemplate = Configurations.PerFamilyTemplate;
                                // Import point cloud in familydoc and associate with project point cloud
                                ExternalEventRequest request = IdlePointCloudEventHandler.Instance.PointCloudExternalEventRequest.Raise();

                            }
                            else if (IsOpenFamilyAfterExport)
                            {
                                // Opening was wanted but the write failed, so the
                                // OPEN_POINT_CLOUD_FAMILY_TEXT_ONLY message is shown instead.
                                bool isOpenFamilyTextOnly = WpfUltility.ShowMessage(AlneNexOneMessageIds.OPEN_POINT_CLOUD_FAMILY_TEXT_ONLY,
                                    IdlePointCloudEventHandler.Instance.MainWindow);
                            }
                        }


                    }
                }
                PluginContext.LoggerInstance.Log("End OnExport");
            }
            catch (Exception exception)
            {
                // Exceptions from the dialog, filter, point read or handler setup land here and
                // are logged and shown; the three writers catch their own exceptions and return
                // false.
                PluginContext.LoggerInstance.Log(exception);
                var result = WpfUltility.ShowMessage(exception.Message);
            }

        }

        private void OnCancel()
        {

        }

        /// <summary>
        /// Init values
        /// </summary>
        private void Init()
        {
            // Export result options initialize
            this.IsExportPoints = true;
            this.IsExportMesh = true;
            this.IsOpenFamilyAfterExport = true;

            this.SelectedExportPointDensityOptions = PointDensityOptions.High;

            // Only a missing configuration is replaced; a deserialised one is kept as loaded. The
            // first assignment goes through the property so the view is notified once, and the
            // fields are then filled through the backing field.
            if (this._configurations == null)
            {
                // Set default values
                this.Configurations = new ImportConfigurations();
                this._configurations.AssociatedPerFamily = "Metric Generic Model";
                this._configurations.IsLocked = true;
                this._configurations.IsFixToCameras = false;
                this._configurations.PerFamilyTemplate = TemplateType.ONE_BRICK;
                this._configurations.IsOpenFamilyDocument = true;

            }
        }

        #region Help

        /// <summary>
        /// PTS file required a line with number of points as follows
        /// 1st line : no. of points
        /// rest: X Y Z Color
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="pts"></param>
        private bool WritePtsFile(string filePath, 
            Autodesk.Revit.DB.PointClouds.PointCollection pts,
            Transform transform)
        {
            try
            {
                // File.CreateText overwrites an existing file. The writer is disposed, which
                // flushes it, before true is returned.
                using (var tw = File.CreateText(filePath))
                {
                    // The header line holds pts.Count (for example 3 for three points), followed by
                    // one line per point.
                    tw.WriteLine(pts.Count.ToString());

                    foreach (CloudPoint point in pts)
                    {

                        // Preview original model
                        XYZ pt = transform.OfPoint((XYZ)point);


                        // Each line holds X Y Z and then the colour's integer value, separated by
                        // spaces. The coordinates are the point mapped through the instance
                        // transform from GetTransform, so they are in the model's frame rather
                        // than the cloud's own.
                        var line = $"{pt.X.ToString(CultureInfo.InvariantCulture)} {pt.Y.ToString(CultureInfo.InvariantCulture)} {pt.Z.ToString(CultureInfo.InvariantCulture)} {point.Color.ToString(CultureInfo.InvariantCulture)}";

                        tw.WriteLine(line);
                    }
                }
            }
            catch (Exception exception)
            {
                // Failure is shown here and signalled by false, so OnExport neither opens a family
                // nor shows the follow-up message.
                PluginContext.LoggerInstance.Log(exception);
                var result = WpfUltility.ShowMessage(exception.Message);
                return false;
            }

            return true;
        }


        /// <summary>
        /// XYZ should not have number of points
        /// <summary>
        /// <param name="filePath"></param>
        /// <param name="pts"></param>
        private bool WriteXYZFile(string filePath, Autodesk.Revit.DB.PointClouds.PointCollection pts, Transform transform)
        {
            try
            {
                using (var tw = File.CreateText(filePath))
                {
                    foreach (CloudPoint point in pts)
                    {

                        // Preview original model
                        XYZ pt = transform.OfPoint((XYZ)point);


                        // Same as the PTS writer but with no count header and no colour column:
                        // just the transformed X Y Z, one point per line.
                        var line = $"{pt.X.ToString(CultureInfo.InvariantCulture)} {pt.Y.ToString(CultureInfo.InvariantCulture)} {pt.Z.ToString(CultureInfo.InvariantCulture)}";

                        tw.WriteLine(line);
                    }
                }
            }
            catch (Exception exception)
            {
                PluginContext.LoggerInstance.Log(exception);
                var result = WpfUltility.ShowMessage(exception.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Write Dxf File from PointCollection 
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="pts"></param>
        private unsafe bool WriteDXFFile(string filePath, Autodesk.Revit.DB.PointClouds.PointCollection pts)
        {
            GCHandle pinnedArray = default(GCHandle);
            try
            {
                // Points go into a block that is inserted once, while mesh triangles are added
                // directly to the drawing. The method is unsafe because the remesher returns its
                // vertices through a raw double pointer.
                var doc = new DxfDocument();
                var block = new netDxf.Blocks.Block("ExportPointCloud");
                var remesh = new AlneNex_ReMesh.RemeshBPA();
                
                // Flat buffer of x, y, z triples for the native remesher: point k sits at 3k, 3k+1
                // and 3k+2, so the third point (k = 2) fills indices 6, 7 and 8.
                double[] points = new double[pts.Count * 3];
                // Pinning keeps the array at a fixed address, so the pointer passed to RemeshPoint
                // stays valid even if the garbage collector runs.
                pinnedArray = GCHandle.Alloc(points, GCHandleType.Pinned);
                IntPtr pointsPtr = pinnedArray.AddrOfPinnedObject();


                if (IsExportPoints)
                {
                    // This loop also fills the remesh buffer, so the mesh branch needs its own
                    // copy loop only when points are not exported.
                    int i = 0;
                    // C++ library require double pointer array 
                    foreach (CloudPoint point in pts)
                    {

                        // Coordinates are used as stored in the collection, without the instance
                        // transform that the PTS and XYZ writers apply.
                        XYZ pt = new XYZ(point.X, point.Y, point.Z);
                        var p = new Point(new Vector3(pt.X, pt.Y, pt.Z));
                        
                        // Each point keeps its cloud colour, converted through AutoCad.ToColor
                        // into an AciColor.
                        var rgbColor = AutoCad.ToColor(point.Color);
                        p.Color = new AciColor(rgbColor);
                        block.Entities.Add(p);
                        points[i] = point.X;
                        points[i + 1] = point.Y;
                        points[i + 2] = point.Z;
                        i += 3;
                    }

                   // A single Insert at the origin places every point of the block, on a new layer
                   // named Point Cloud with colour index 4.
                   var ins = new netDxf.Entities.Insert(block, new Vector3(0, 0, 0));
                   ins.Layer = new netDxf.Tables.Layer("Point Cloud");
                   ins.Layer.Color.Index = 4;
                   doc.Entities.Add(ins);

                }

                // Mesh surface
                if (IsExportMesh)
                {
                    // Not export point cloud as point but require to use point cloud to generate surface
                    if (IsExportPoints == false)
                    {
                        // Copy points to array equal with all points
                        int i = 0;
                        // Fills the buffer in the case where the points loop above did not run.
                        foreach (CloudPoint point in pts)
                        {
                            points[i] = point.X;
                            points[i + 1] = point.Y;
                            points[i + 2] = point.Z;
                            i += 3;
                        }
                    }


                    double* pointerArray = null;
                    List<List<int>> finalFace3D = new List<List<int>>();

                    int ptsCount = 0;
                    int faceCount = 0;
                    // The remesher hands back a vertex buffer through pointerArray holding
                    // ptsCount vertices, plus faces given as index lists into that buffer.
                    remesh.RemeshPoint(pointsPtr, pts.Count, ref pointerArray, ref finalFace3D, ref ptsCount, ref faceCount);

                    
                    // Both outputs must be present; otherwise no faces are added, but the drawing
                    // can still be saved.
                    if (pointerArray != null && finalFace3D != null)
                    {
                        List<netDxf.Vector3> vector3s = new List<netDxf.Vector3>();
                        // Reads ptsCount triples; for example, ptsCount 2 reads indices 0 to 5
                        // into two vectors.
                        for (int i = 0; i < ptsCount * 3; i += 3)
                        {
                            double x = pointerArray[i + 0];
                            double y = pointerArray[i + 1];
                            double z = pointerArray[i + 2];
                            vector3s.Add(new netDxf.Vector3(x, y, z));
                        }


                        // Fixed mesh colour, given as fractions of 255 for the red, green, blue
                        // constructor: 1, 157/255 ≈ 0.616 and 92/255 ≈ 0.361.
                        double r = 1;
                        double g = 157.0D / 255.0D;
                        double b = 92.0D / 255.0D;


                        foreach (var index in finalFace3D)
                        {
                            // Only the first three indices of each face are used, giving one
                            // triangular Face3D per face.
                            var p1 = vector3s[index[0]];
                            var p2 = vector3s[index[1]];
                            var p3 = vector3s[index[2]];
                            var face3D = new netDxf.Entities.Face3D(p1, p2, p3);
                            face3D.Color = new netDxf.AciColor(r, g, b);
                           doc.Entities.Add(face3D);
                        }
                    }
                }

                // With neither option ticked, nothing is saved and false is returned. Otherwise
                // the drawing is written as an AutoCAD 2013 DXF and the result of Save decides the
                // return value.
                if (IsExportPoints || IsExportMesh)
                {
                    doc.DrawingVariables.AcadVer = netDxf.Header.DxfVersion.AutoCad2013;
                    if (doc.Save(filePath))
                        return true;
                }
            }
            catch (Exception exception)
            {
                PluginContext.LoggerInstance.Log(exception);
                var result = WpfUltility.ShowMessage(exception.Message);
                return false;
            }
            finally
            {
                if (pinnedArray.IsAllocated)
                    pinnedArray.Free();
            }

            return false;


        }
        #endregion
    }
}
