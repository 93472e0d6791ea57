/*
 * Lets the user replace or remove a picture, either by taking a photo with the camera or by
 * picking one from the gallery. Each public command first asks CorePermissionCheck for the needed
 * permissions and hands it a private start command. That start command runs on the main thread: it
 * gets a MediaPicker result, saves it under a temporary name in Picture_Path_New, and asks
 * PictureService for a square crop. When the crop finishes, the cropped file is copied under a
 * final name and Update_Viewmodel pushes it into the person page model through Pagemodel_Holder.
 * The layer in Page_For_Picture is then closed. Callers set Page_For_Picture and Picture_For_Area
 * before they run the commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.ComponentModel;
using System.Windows.Input;

using CoreWSM;
using CoreWSM.base_model;
using CoreWSM.debug;
using CoreWSM.helper;

using Xamarin.Essentials;

using GALLAVAN.ic_layer;


namespace GALLAVAN.ic_pagemodel {
  public class Pagemodel_Image_Change : INotifyPropertyChanged {
    private bool Initialized;
    /// <summary>
    /// The layer page that shows this picker. After a successful pick or a reset, it is closed
    /// through SendBackgroundClick and set to null, so a later result does not close it a second
    /// time.
    /// </summary>
    public CoreWSM.helper.LayerPage Page_For_Picture;
    /// <summary>
    /// Update_Viewmodel compares this with Picture_For_Area_Types.Person. Any other value means a
    /// chosen picture is saved but not forwarded to any model.
    /// </summary>
    public string Picture_For_Area;
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) {
      CoreLog.debug("Pagemodel_Image_Change OnPropertyChanged " + e.PropertyName, false);
			// The handler is copied into a local first, so an unsubscribe between the null test
			// and the call cannot leave a null delegate to invoke.
			var changed = PropertyChanged;
			if (changed != null) {
				changed(this, e);
			}
		}
		/// <summary>
		/// Raises PropertyChanged only when the value really changes, by default equality. Setting
		/// Frame_Visible to false twice raises one event.
		/// </summary>
		protected void SetPropertyField<T>(string propertyName, ref T field, T newValue) {
			if (!EqualityComparer<T>.Default.Equals(field, newValue)) {
				field = newValue;
				OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
			}
		}
    // needed for viewmodel programming
    public void Dispose() {
    }

    ////////////////////////////////
    ///Variablen
    ////////////////////////////////

    public string Picture_Path_New = "";


    ////////////////////////////////
    // Algemeines
    ////////////////////////////////    

    public Pagemodel_Image_Change() {
      if (!Initialized) {
        Initialized = true;
        CoreLog.debug("Pagemodel_Image_Change init", false);
      }
    }

    /// <summary>
    /// Set to false while the picker and crop run. Every outcome of the crop (fault, cancel or
    /// success) sets it back to true.
    /// </summary>
    private bool frame_Visible = true;
    public bool Frame_Visible{
      get {
	      return this.frame_Visible;
      } 
      set {
	      this.SetPropertyField("Frame_Visible", ref this.frame_Visible, value);
      }
    }

    /// <summary>
    /// Picture_Select_From_Standard_Image_Command sets this to false; a successful pick or a reset
    /// sets it back to true.
    /// </summary>
    bool image_Button_Visible = true;
    public bool Image_Button_Visible {
      get {
	      return this.image_Button_Visible;
      }
      set {
	      this.SetPropertyField("Image_Button_Visible", ref this.image_Button_Visible, value);
      }
    }
    
    
    ////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////
    /// Take picture with camera
    ////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////  
    public ICommand Picture_Make_Own_Image_Command {
      // A new Command object is created on each read. It asks for both the Photos and the Camera
      // permissions and passes the start command to CheckAndRequest.
      get {
        return new Command(
          async () => {
            await CorePermissionCheck.CheckAndRequest(new List<CorePermission> { CorePermission.Photos, CorePermission.Camera }, Picture_Make_Own_Image_Start);
          } //new Action(
        ); //Command
      }
    }

    private ICommand Picture_Make_Own_Image_Start {
      get {
        return new Command(
          async () => {
            // The work is queued onto the main thread and not awaited, so the outer command lambda
            // returns at once. Exceptions inside are caught by the try block below, not by the
            // caller.
            MainThread.BeginInvokeOnMainThread(async () => {
              try {              
                var result = await MediaPicker.CapturePhotoAsync();

                // A null capture result shows an error dialog before Frame_Visible is touched, so
                // the screen stays as it was.
                if (result == null) {
                  CoreAlert.Dialog(Translator.Instance["Error"], Translator.Instance["Error_Camera"]);
                  return;
                }
                CoreLog.debug("Pagemodel_Image_Change Picture_Make_Own_Image_Command " + result.FileName, false);
                Frame_Visible = false;
                await Task.Delay(300);

                // The extension is the text after the first dot. For "IMG.20.jpg" this gives
                // "20.jpg"; with no dot, IndexOf returns -1 and the whole name is used.
                var end = result.FileName.Substring(result.FileName.IndexOf(".") + 1);
                // The temporary file from an earlier cancelled or failed run is removed before the
                // name is replaced. The new name is also deleted first, so SavePicked does not
                // meet an existing file.
                CorePictureHelper.Delete(Picture_Path_New);
                Picture_Path_New = "Picture_New_" + CoreMaster.SyncHash() + "_" + CoreMaster.SyncHash() + "." + end;
                CorePictureHelper.Delete(Picture_Path_New);
                // SavePicked returns the full path of the saved copy, which becomes the input of
                // the crop.
                string Image_Full_Path = await CorePictureHelper.SavePicked(result, Picture_Path_New);

                await Task.Delay(300);

                // Aspect ratio 1:1 forces a square crop. The result is handled on the main
                // thread, since it changes bound properties and closes the layer.
                await PictureService.Current.Crop(new CropSettings { CropShape = CropSettings.CropShapeType.Rectangle, AspectRatioX = 1, AspectRatioY = 1 }, Image_Full_Path)
                .ContinueWith(t => {
                  CoreLog.debugJSON("Pagemodel_Image_Change Picture_Make_Own_Image_Command return", t, false);
                  // On a fault or a cancel, only the frame is shown again. Picture_Path_New still
                  // names the uncropped copy, and the next run deletes that copy at its first
                  // step.
                  if (t.IsFaulted) {
                    Frame_Visible = true;
                    CoreLog.debug("Pagemodel_Image_Change Picture_Make_Own_Image_Command IsFaulted", false);
                    CoreExceptionHandler.SentryException(t.Exception, true);
                  } else {
                    if (t.IsCanceled) {
                      Frame_Visible = true;
                      CoreLog.debug("Pagemodel_Image_Change Picture_Make_Own_Image_Command IsCanceled", false);
                    } else {
                      if (t.IsCompletedSuccessfully) {
                        CoreLog.debug("Pagemodel_Image_Change Picture_Make_Own_Image_Command IsCompletedSuccessfully", false);

                        // t.Result is the full path of the cropped file.
                        var file_path = t.Result;
                        // The file name is cut after the last directory separator, and then the
                        // extension after its first dot. For example, "/x/y/crop_1.png" gives
                        // "crop_1.png" and then "png".
                        var new_file_name = file_path.Substring(file_path.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
                        var new_file_end = new_file_name.Substring(new_file_name.IndexOf(".") + 1);
                        CoreLog.debug("Pagemodel_Image_Change Picture_Make_Own_Image_Command new_file_name " + new_file_name + " new_file_end " + new_file_end, false);

                        // Removes the uncropped temporary copy and waits for the delete to finish
                        // before the name is reused.
                        CorePictureHelper.Delete(Picture_Path_New).Wait();
                        // The final name combines Mobile_Device_ID, read from CoreRun, with one
                        // SyncHash value and the extension of the cropped file.
                        Picture_Path_New = "Picture_New_" + CoreRun.Get<int>("Mobile_Device_ID", null).ToString() + "_" + CoreMaster.SyncHash() + "." + new_file_end;
                        CorePictureHelper.Delete(Picture_Path_New).Wait();
                        // Copies the cropped file into the helper's storage under the final name.
                        // The using block closes the source file afterwards.
                        using (var inputStream = new FileStream(file_path, FileMode.Open, FileAccess.Read)) {
                          CorePictureHelper.SaveStream(Picture_Path_New, inputStream);
                        }
                        Update_Viewmodel(Picture_Path_New, CorePictureHelper.ToImageSource(Picture_Path_New), false);

                        if (Page_For_Picture != null) {
                          Page_For_Picture.SendBackgroundClick();
                          Page_For_Picture = null;
                        }

                        // The name is cleared because the person model now points at this file.
                        // Otherwise the next run's first Delete would remove the picture that was
                        // just chosen.
                        Picture_Path_New = "";
                        Image_Button_Visible = true;
                        Frame_Visible = true;
                      } //if (t.IsCompletedSuccessfully)
                    } //else if (t.IsCanceled)
                  } //else if (t.IsFaulted)
                }, TaskScheduler.FromCurrentSynchronizationContext()); //.ContinueWith(t => {

                // Awaiting the ContinueWith task waits for the continuation too, so this line runs
                // only after the crop result has been handled.
                CoreLog.debug("Pagemodel_Image_Change Picture_Make_Own_Image_Command end", false);
              } catch (Exception ignore) {
                // Exceptions from the picker, from saving or from starting the crop are reported
                // to Sentry through CoreExceptionHandler, and no dialog is shown.
                CoreExceptionHandler.SentryException(ignore, true);
              }
            } //async () => {
            ); //MainThread.BeginInvokeOnMainThread(async () => {
          } //async () => {
        ); //return new Command(
      }
    } //private ICommand Picture_Make_Own_Image_Start

    ////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////
    /// Choose picture from picturesrc
    ////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////  
    public ICommand Picture_Select_Own_Image_Command {
      get {
        return new Command(
          async () => {
            // Picking from the gallery asks only for the Photos permission.
            await CorePermissionCheck.CheckAndRequest(CorePermission.Photos, Picture_Select_Own_Image_Start);
          } //new Action(
        ); //Command
      }
    }

    private ICommand Picture_Select_Own_Image_Start {
      get {
        return new Command(
          async () => {
            // Follows the same steps as the camera path, except that the photo comes from
            // PickPhotoAsync and the first two deletes are waited on.
            MainThread.BeginInvokeOnMainThread(async() => {            
              try {
                var result = await MediaPicker.PickPhotoAsync();

                // A null pick result gets the same error dialog as the camera path.
                if (result == null) {
                  CoreAlert.Dialog(Translator.Instance["Error"], Translator.Instance["Error_Camera"]);
                  return;
                }
                CoreLog.debug("Pagemodel_Image_Change Picture_Select_Own_Image_Command " + result.FileName, false);
                Frame_Visible = false;
                await Task.Delay(300);

                var end = result.FileName.Substring(result.FileName.IndexOf(".") + 1);
                CorePictureHelper.Delete(Picture_Path_New).Wait();
                Picture_Path_New = "Picture_New_" + CoreMaster.SyncHash() + "_" + CoreMaster.SyncHash() + "." + end;
                CorePictureHelper.Delete(Picture_Path_New).Wait();
                string Image_Full_Path = await CorePictureHelper.SavePicked(result, Picture_Path_New);

                await Task.Delay(300);

                await PictureService.Current.Crop(new CropSettings { CropShape = CropSettings.CropShapeType.Rectangle, AspectRatioX = 1, AspectRatioY = 1 }, Image_Full_Path)
                .ContinueWith(t => {
                  // On a fault or a cancel, the frame is shown again and the temporary copy is
                  // left for the next run to delete.
                  if (t.IsFaulted) {
                    Frame_Visible = true;
                    CoreLog.debug("Pagemodel_Image_Change Picture_Select_Own_Image_Command IsFaulted", false);
                    CoreExceptionHandler.SentryException(t.Exception, true);
                  }
                  else {
                    if (t.IsCanceled) {
                      Frame_Visible = true;
                      CoreLog.debug("Pagemodel_Image_Change Picture_Select_Own_Image_Command IsCanceled", false);
                    }
                    else {
                      if (t.IsCompletedSuccessfully) {
                        CoreLog.debug("Pagemodel_Image_Change Picture_Select_Own_Image_Command IsCompletedSuccessfully", false);

                        var file_path = t.Result;
                        var new_file_name = file_path.Substring(file_path.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
                        var new_file_end = new_file_name.Substring(new_file_name.IndexOf(".") + 1);
                        CoreLog.debug("Pagemodel_Image_Change Picture_Select_Own_Image_Command new_file_name " + new_file_name + " new_file_end " + new_file_end, false);

                        // Deletes the uncropped copy and frees the final name, as the camera path
                        // does, but here the deletes are not waited on.
                        CorePictureHelper.Delete(Picture_Path_New);
                        Picture_Path_New = "Picture_New_" + CoreRun.Get<int>("Mobile_Device_ID", null).ToString() + "_" + CoreMaster.SyncHash() + "." + new_file_end;
                        CorePictureHelper.Delete(Picture_Path_New);

                        using (var inputStream = new FileStream(file_path, FileMode.Open, FileAccess.Read)) {
                          CorePictureHelper.SaveStream(Picture_Path_New, inputStream);
                        }
                        Update_Viewmodel(Picture_Path_New, CorePictureHelper.ToImageSource(Picture_Path_New), false);

                        if (Page_For_Picture != null) {
                          Page_For_Picture.SendBackgroundClick();
                          Page_For_Picture = null;
                        }

                        // Cleared so the next run's first Delete does not remove the picture that
                        // was just saved for the person model.
                        Picture_Path_New = "";
                        Image_Button_Visible = true;
                        Frame_Visible = true;
                      } //if (t.IsCompletedSuccessfully)
                    } //else if (t.IsCanceled)
                  } //else if (t.IsFaulted)
                }, TaskScheduler.FromCurrentSynchronizationContext()); //.ContinueWith(t => {
              }
              catch (Exception ignore) {
                CoreExceptionHandler.SentryException(ignore, true);
              }
            }); // MainThread.BeginInvokeOnMainThread(async () => {
          } // new Action(
        ); // return new Command
      } // get {
    } // private ICommand Picture_Select_Own_Image_Start

    ////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////
    /// Choose picture from picturesuser
    ////////////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////    
    public ICommand Picture_Select_From_Standard_Image_Command {
      get {
        return new Command(
          async () => {
            // Only hides the image buttons; no file or model is changed.
            Image_Button_Visible = false;            
          } //async () => {
        ); //return new Command(
      } //get {
    } //public ICommand Picture_Select_From_Standard_Image_Command

    public ICommand Picture_Reset_Image_Command {
      get {
        return new Command(
          async () => {
            try {
              // An empty name with the remove flag set to true marks the picture for removal. The
              // null image source makes Update_Viewmodel show the default image.
              Update_Viewmodel("", null, true);
              if (Page_For_Picture != null) {
                Page_For_Picture.SendBackgroundClick();
                Page_For_Picture = null;
              }

              Image_Button_Visible = true;
            }
            catch (Exception ignore) {
              CoreExceptionHandler.SentryException(ignore, true);
            }            
          } //async () => {
        ); //return new Command(
      } //get {
    } //public ICommand Picture_Reset_Image_Command


    /// <summary>
    /// Acts only when Picture_For_Area is the person area. It writes the new name and the remove
    /// flag straight onto the person model's picture helper, and sets the bound image source on the
    /// main thread.
    /// </summary>
    private void Update_Viewmodel(string Picture_Local, ImageSource Picture_ImageSource, bool Picture_Remove) {
      CoreLog.debug("Pagemodel_Image_Change Update_Viewmodel " + Picture_For_Area + " " + Picture_Local, false);
      try {
        if (Picture_For_Area == Picture_For_Area_Types.Person) {
          CoreLog.debug("Pagemodel_Image_Change Update_Viewmodel change Person", false);
          Pagemodel_Holder.Pagemodel_Person_Instance.Person_Picture_Local_CorePictureHelper.Picture_New = Picture_Local;
          Pagemodel_Holder.Pagemodel_Person_Instance.Person_Picture_Local_CorePictureHelper.Picture_Remove = Picture_Remove;
          if (Picture_ImageSource != null) {
            // The image source is a bound property, so it is set on the main thread (at once
            // when this already runs there).
            MainThread.BeginInvokeOnMainThread(() => {
              Pagemodel_Holder.Pagemodel_Person_Instance.Person_Picture_Local_ImageSource = Picture_ImageSource;
            });
          } else {
            // With no image source, the person model shows the default image for its
            // Person_Sex_Entry, read when the queued action runs.
            MainThread.BeginInvokeOnMainThread(() => {
              Pagemodel_Holder.Pagemodel_Person_Instance.Person_Picture_Local_ImageSource = CorePictureHelper.Default_User_By_Sex_ImageSource(Pagemodel_Holder.Pagemodel_Person_Instance.Person_Sex_Entry);
            });
          }          
        }
      }
      catch (Exception ignore) {
        // Exceptions are reported to Sentry, and the caller carries on closing the layer.
        CoreExceptionHandler.SentryException(ignore, true);
      }
    } //private void Update_Viewmodel(string Picture_Local, ImageSource Picture_ImageSource, bool Picture_Remove) {
  }
}
