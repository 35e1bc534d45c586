/*
 * Shows a collection of images as a wrapped grid of thumbnails on an inner canvas panel, with
 * hover highlighting, Ctrl-click multi-selection, a right-button enlarged preview,
 * drag-to-reorder, optional dragging of the selection out of the control, and drops of image
 * arrays into it. The mouse handlers only record the cursor position, the button state and a mode
 * in MouseAction, then invalidate the canvas. pnlCanvas_Paint lays out the grid, hit-tests the
 * cursor to set MouseOverIndex (and, in preview mode, specialImageIndex), and draws the overlays.
 * MouseDown and MouseUp then act on the indices the latest paint left behind, so hit-testing
 * depends on a paint having run since the cursor moved. The selection is kept as integer indices
 * into the collection, which is why the removal and move methods here clear or replace it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Drawing.Drawing2D;

namespace Libraries.Controls
{
    public class ImageLister : System.Windows.Forms.UserControl
    {
        private VSyncPanel pnlCanvas;

        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Drag, drop and key events are wired to both the canvas and the control itself, so they
        /// are handled whichever of the two receives them. AutoScroll lets the control scroll as
        /// Paint grows the canvas height past the visible area.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlCanvas = new VSyncPanel();
            this.SuspendLayout();
            // 
            // pnlCanvas
            // 
            this.pnlCanvas.AllowDrop = true;
            this.pnlCanvas.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCanvas.Location = new System.Drawing.Point(0, 0);
            this.pnlCanvas.Name = "pnlCanvas";
            this.pnlCanvas.Size = new System.Drawing.Size(445, 44);
            this.pnlCanvas.TabIndex = 0;
            this.pnlCanvas.MouseLeave += new System.EventHandler(this.pnlCanvas_MouseLeave);
            this.pnlCanvas.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCanvas_Paint);
            this.pnlCanvas.DragOver += new System.Windows.Forms.DragEventHandler(this.pnlCanvas_DragOver);
            this.pnlCanvas.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlCanvas_MouseMove);
            this.pnlCanvas.DragDrop += new System.Windows.Forms.DragEventHandler(this.pnlCanvas_DragDrop);
            this.pnlCanvas.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pnlCanvas_KeyUp);
            this.pnlCanvas.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlCanvas_MouseDown);
            this.pnlCanvas.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCanvas_MouseUp);
            this.pnlCanvas.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pnlCanvas_KeyDown);
            // 
            // ImageLister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pnlCanvas);
            this.Name = "ImageLister";
            this.Size = new System.Drawing.Size(451, 169);
            this.Load += new System.EventHandler(this.ImageLister_Load);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.pnlCanvas_DragOver);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.pnlCanvas_DragDrop);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pnlCanvas_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pnlCanvas_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set by the key handlers and read by MouseDown to decide whether a left click adds to the
        /// selection or replaces it.
        /// </summary>
        public bool CtrlPressed = false;
        /// <summary>
        /// Holds integer indices into myImages, each added at most once by MouseDown; they are not
        /// adjusted when images shift position.
        /// </summary>
        private ArrayList selectedImages = new ArrayList();
        /// <summary>
        /// Set by every add and remove path here and by the collection's change events; only Reset
        /// clears it.
        /// </summary>
        public bool CollectionChanged = false;

        #region variables
        private int selectedborderwidth = 2;
        private bool dragoutenabled = false;
        private bool draginallowed = false;

        /// <summary>
        /// Last cursor position on the canvas; -1 before any move places it left of and above every
        /// thumbnail, so nothing counts as hovered.
        /// </summary>
        private int MouseX=-1;
        private int MouseY=-1;
        /// <summary>
        /// Where the last button press happened, used by MouseMove to measure drag distance.
        /// </summary>
        private int MouseDownX=0;
        private int MouseDownY=0;

        private int specialImageIndex=-1; //thumbnail associated with right click or mouse drag/drop

        private int MouseOverIndex=-1; //thumbnail the mouse rolls over
        private int MouseAction=0; //0: Normal. 1: Left mouse down/next pic. 2:Right mouse down/preview. 3:Mouse drag/drop[/delete]
        /// <summary>
        /// Thumbnail under the cursor at the end of the latest paint; MouseUp moves the dragged
        /// image there.
        /// </summary>
        private int dropIndex=-1;

        private ImageCollection myImages=new ImageCollection();

        private System.Drawing.Size movethumbnailsize=new System.Drawing.Size(40,35);
        private System.Drawing.Size thumbnailsize=new System.Drawing.Size(60,50);
        private System.Drawing.Size previewsize=new System.Drawing.Size(190,170);

        private int padding=4;
        #endregion

        #region properties
        private int SelectionBorderWidth
        {
            get{return selectedborderwidth;}
            set{selectedborderwidth=value;}
        }
        private int PaddingWidth
        {
            get{return padding;}
            set{padding=value;}
        }

        public Size PreviewSize
        {
            get{return previewsize;}
            set{previewsize=value;}
        }

        public Size MoveThumbnailSize
        {
            get{return movethumbnailsize;}
            set{movethumbnailsize=value;}
        }

        public Size ThumbnailSize
        {
            get{return thumbnailsize;}
            set{thumbnailsize=value;}
        }
        #endregion

        #region DragDrop implementation

        public delegate void DragDropAction();
        public event DragDropAction DragDropStarted;
        #endregion

        /// <summary>
        /// Returns the image at specialImageIndex, the last left-clicked or right-click-previewed
        /// thumbnail; null when nothing is picked or the index lies past the end after removals.
        /// </summary>
        public Image SelectedImage
        {
            get
            {
                if(specialImageIndex==-1 || specialImageIndex >= myImages.Count)
                    return null;
                else
                    return myImages[specialImageIndex];
            }
        }

        /// <summary>
        /// Maps the stored selection indices to images in selection order, returning null rather
        /// than an empty array when nothing is selected; this array is the payload of a drag out of
        /// the control.
        /// </summary>
        public Image[] SelectedImages
        {
            get
            {
                if(selectedImages.Count<1)
                    return null;
                else
                {
                    Image [] TheImages=new Image[selectedImages.Count];

                    for(int i=0;i<selectedImages.Count;i++)
                    {
                        TheImages[i]=myImages[(int)selectedImages[i]];
                    }
                    return TheImages;
                }
            }
        }

        public ImageCollection Images
        {
            get{return myImages;}
        }

        public bool DragInAllowed
        {
            get{return draginallowed;}
            set{draginallowed=value;}
        }

        public bool DragOutEnabled
        {
            get{return dragoutenabled;}
            set{dragoutenabled=value;}
        }

        #region constructor
        public ImageLister()
        {
            InitializeComponent();
            // Handlers for the collection's add and remove events mark the list changed and
            // repaint the canvas, which also covers changes made directly through the Images
            // property.
            myImages.ImageAdded+=new ImageCollection.ContentChange(myImages_ImageAdded);
            myImages.ImageRemoved+=new ImageCollection.ContentChange(myImages_ImageRemoved);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // Subscribing a handler here gives DragDropStarted a subscriber when MouseMove invokes
            // it.
            this.DragDropStarted+=new DragDropAction(ImageLister_DragDropStarted);
        }
        #endregion

        public void SetCompression(bool CompressImages)
        {
            myImages.Compress=CompressImages;
        }

        #region ImageAdded/Removed
        private void myImages_ImageRemoved(int index)
        {
            CollectionChanged = true;
            pnlCanvas.Invalidate();
        }

        private void ImageLister_DragDropStarted()
        {
            //gets fired when mouse gets dragged out thumbnail bounds
        }

        private void myImages_ImageAdded(int index)
        {
            CollectionChanged = true;
            pnlCanvas.Invalidate();
        }
        #endregion

        #region Clearing/Removing files
        public void ClearImages()
        {
            myImages.Clear();
            selectedImages.Clear();
        }

        public void RemoveImage(Image img)
        {
            CollectionChanged = true;
            // Looks up the image by reference through the collection's IndexOf, then removes it by
            // position; this overload can remove even the last image.
            myImages.RemoveAt(myImages.IndexOf(img));
            selectedImages.Clear();
        }

        /// <summary>
        /// Keeps at least one image: with a single image left the call does nothing, not even
        /// clearing the selection.
        /// </summary>
        public void RemoveImage(int Index)
        {
            if(myImages.Count>1)
            {
                CollectionChanged = true;
                myImages.RemoveAt(Index);
                selectedImages.Clear();
            }
        }

        /// <summary>
        /// Removes the picked thumbnail (specialImageIndex) under the same keep-one rule as the
        /// index overload.
        /// </summary>
        public void RemoveImage()
        {
            if(myImages.Count>1)
            {
                CollectionChanged = true;
                myImages.RemoveAt(specialImageIndex);
                selectedImages.Clear();
            }
        }

        public void RemoveSelectedImages()
        {
            // Removing in descending order means each removal only shifts images after it, so the
            // indices still to be removed stay valid; for selection {1, 4}, image 4 goes first,
            // then image 1.
            selectedImages.Sort();
            selectedImages.Reverse();

            CollectionChanged = true;
            foreach(int i in selectedImages)
            {
                if(myImages.Count>1)
                    myImages.RemoveAt(i);
                // Stops once a single image remains, keeping at least one image as the
                // single-removal overloads do.
                if(myImages.Count<2)
                {
                    break;
                }
            }
            selectedImages.Clear();
        }
        #endregion

        #region AddImage
        public void AddImage(Image img)
        {
            CollectionChanged = true;
            myImages.Add(img);
        }

        public void AddImage(Image [] imgs)
        {
            CollectionChanged = true;
            foreach(Image img in imgs)
            {
                myImages.Add(img);
            }
        }

        /// <summary>
        /// Entries that are not Images are skipped silently, and CollectionChanged is set even if
        /// nothing is added.
        /// </summary>
        public void AddImage(ArrayList imgs)
        {
            CollectionChanged = true;
            foreach(object img in imgs)
            {
                if (img is System.Drawing.Image)
                    myImages.Add((Image)img);
            }
        }
        #endregion

        #region Draw Thumbnails
        /// <summary>
        /// Invalidates both the control and the canvas because thumbnails and overlays are drawn on
        /// the canvas, separately from the control's own surface.
        /// </summary>
        public void ForceRefresh()
        {
            this.Invalidate();
            pnlCanvas.Invalidate();

        }

        /// <summary>
        /// Recomputes the whole layout on every paint: cells step right by thumbnail width plus
        /// padding and wrap when the next cell plus both paddings would pass the canvas width. With
        /// the defaults (60x50 thumbnails, padding 4) each cell is 64 pixels wide and a row wraps
        /// when xoff + 68 exceeds the width, so a 445-pixel canvas holds six thumbnails per row,
        /// with rows 54 pixels apart.
        /// </summary>
        private void pnlCanvas_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics g=e.Graphics;
                int xoff=0;
                int yoff=0;

                // Cleared first so that a cursor over empty space leaves no hovered index for
                // MouseDown.
                MouseOverIndex=-1;

                g.Clear(this.BackColor);

                for(int c=0;c<myImages.Count;c++)
                {
                    if(xoff+ThumbnailSize.Width+PaddingWidth*2>pnlCanvas.Width)
                    {
                        xoff=0;
                        yoff+=ThumbnailSize.Height+PaddingWidth;
                    }

                    // Grows the canvas downward to fit the current row; the panel only grows here,
                    // and Reset shrinks it again.
                    if(yoff+ThumbnailSize.Width+PaddingWidth*2>pnlCanvas.Height)
                    {
                        pnlCanvas.Height=yoff+ThumbnailSize.Width+PaddingWidth*2;
                    }

                    g.DrawImage(myImages[c],xoff+PaddingWidth,yoff+PaddingWidth,ThumbnailSize.Width,ThumbnailSize.Height);

                    //draw mouseover border
                    if(MouseX>xoff+PaddingWidth/2)
                        if(MouseX<xoff+ThumbnailSize.Width+PaddingWidth)
                            if(MouseY>yoff+PaddingWidth/2)
                                if(MouseY<yoff+ThumbnailSize.Height+PaddingWidth)
                                {
                                    // The hit area runs from half a padding before the thumbnail
                                    // to a full padding after it; with the defaults, x must lie
                                    // strictly between xoff+2 and xoff+64 and y strictly between
                                    // yoff+2 and yoff+54.
                                    MouseOverIndex=c;
                                    g.DrawRectangle(Pens.Black,xoff+PaddingWidth/2,yoff+PaddingWidth/2,ThumbnailSize.Width+PaddingWidth,ThumbnailSize.Height+PaddingWidth);
                                }

                    // While dragging, the hovered thumbnail is the drop target; while previewing,
                    // it becomes specialImageIndex, so the preview follows the cursor across
                    // thumbnails.
                    if(MouseAction==3)
                    {
                        if(MouseOverIndex==c)
                        {
                            dropIndex=c;
                        }
                    }

                    if(MouseAction==2)
                    {
                        if(MouseOverIndex==c)
                        {
                            specialImageIndex=c;
                        }
                    }

                    // Selected thumbnails get a white-to-transparent fade whose brush area is 1.2
                    // times the thumbnail, so only part of the fade lies on the image. The frame
                    // offsets by half the pen width and shrinks by a full width, so with width 2
                    // the stroke covers roughly the same outer edge as the hover frame.
                    if(selectedImages.IndexOf(c) != -1)
                    {
                        //bordered thumbnail selected(placeholder for mousedrag)
                        LinearGradientBrush lb=new
LinearGradientBrush(new
Rectangle(xoff+PaddingWidth,yoff+PaddingWidth,(int)(ThumbnailSize.Width*1.2),(int)(ThumbnailSize.Height*1.2)),Color.White,Color.FromArgb(0,255,255,255),45);
                        g.FillRectangle(lb,xoff+PaddingWidth,yoff+PaddingWidth,ThumbnailSize.Width,ThumbnailSize.Height);
                        Pen p=new Pen(Color.Black,SelectionBorderWidth);
                        g.DrawRectangle(p,xoff+PaddingWidth/2+SelectionBorderWidth/2,yoff+PaddingWidth/2+SelectionBorderWidth/2,ThumbnailSize.Width+PaddingWidth-SelectionBorderWidth,ThumbnailSize.Height+PaddingWidth-SelectionBorderWidth);
                    }

                    xoff+=ThumbnailSize.Width+PaddingWidth;
                }

                // After the loop, the drop target is simply the last hovered thumbnail, or -1 if
                // the cursor is over none.
                dropIndex=MouseOverIndex;

                // Overlays are drawn after every thumbnail so they sit on top of the grid.
                if(specialImageIndex!=-1)
                {
                    if(MouseAction==3)
                    {
                        // The drag image is centred on the cursor and clamped inside the canvas:
                        // with a 40-pixel-wide image and the cursor at x = 10, x starts at -10 and
                        // is clamped to 0.
                        int x=MouseX-MoveThumbnailSize.Width/2;

                        if(x<0)
                            x=0;
                        else if(x+MoveThumbnailSize.Width>pnlCanvas.Width)
                        {
                            x=pnlCanvas.Width-MoveThumbnailSize.Width;
                        }

                        int y=MouseY-MoveThumbnailSize.Height/2;

                        if(y<0)
                            y=0;
                        else if(y+MoveThumbnailSize.Height>pnlCanvas.Height)
                        {
                            y=pnlCanvas.Height-MoveThumbnailSize.Height;
                        }

                        g.DrawImage(myImages[specialImageIndex],x,y,MoveThumbnailSize.Width,MoveThumbnailSize.Height);
                    }

                    if(MouseAction==2)
                    {
                        // Uses the same centring and clamping as the drag image, sized by
                        // PreviewSize and drawn over a half-transparent grey rectangle (alpha
                        // 128).
                        int x=MouseX-PreviewSize.Width/2;

                        if(x<0)
                            x=0;
                        else if(x+PreviewSize.Width>pnlCanvas.Width)
                        {
                            x=pnlCanvas.Width-PreviewSize.Width;
                        }

                        int y=MouseY-PreviewSize.Height/2;

                        if(y<0)
                            y=0;
                        else if(y+PreviewSize.Height>pnlCanvas.Height)
                        {
                            y=pnlCanvas.Height-PreviewSize.Height;
                        }

                        g.FillRectangle(new SolidBrush(Color.FromArgb(128,200,200,200)),x,y,PreviewSize.Width,PreviewSize.Height);
                        g.DrawImage(myImages[specialImageIndex],x,y,PreviewSize.Width,PreviewSize.Height);
                    }
                }
            }
            catch{}
        }
        #endregion

        #region mouse handling
        /// <summary>
        /// Acts only when the latest paint left a hovered thumbnail. A left press enters click
        /// mode, replaces the selection unless Ctrl is held, adds the index once and picks it as
        /// specialImageIndex; a right press enters preview mode, and the next paint picks the
        /// previewed image.
        /// </summary>
        private void pnlCanvas_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            MouseDownX=e.X;
            MouseDownY=e.Y;

            if(MouseOverIndex!=-1)
            {
                if(e.Button==MouseButtons.Left)
                {
                    MouseAction=1;
                    if(!CtrlPressed)
                        selectedImages.Clear();
                    if(selectedImages.IndexOf(MouseOverIndex)==-1)
                        selectedImages.Add(MouseOverIndex);
                    specialImageIndex = MouseOverIndex;
                }
                else if(e.Button==MouseButtons.Right)
                    MouseAction=2;
                pnlCanvas.Invalidate();
            }
        }

        private void pnlCanvas_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            MouseX=e.X;
            MouseY=e.Y;

            // Switches to drag mode only when the cursor has moved more than 10 pixels on both
            // axes from the press point; a purely horizontal move of 50 pixels stays a click.
            if(MouseAction==1) //check for drag n drop opportunities
            {
                if(Math.Abs(MouseX-MouseDownX)>10 && Math.Abs(MouseY-MouseDownY)>10)
                {
                    MouseAction=3;
                }
            }

            // Repaints on every move because hover, drop target and overlays are all computed in
            // Paint.
            pnlCanvas.Invalidate();
            if(DragOutEnabled)
            {
                if(e.Button==MouseButtons.Left)
                {
                    DragDropEffects dd;

                    // The cursor coordinates are relative to the canvas but are compared with the
                    // control's bounds; leaving them with the left button down starts a drag-out
                    // of the current selection.
                    if(e.X<0 || e.Y<0 || e.X>this.Width || e.Y> this.Height+pnlCanvas.Location.Y)
                    {
                        if(specialImageIndex>=0)
                        {
                            try
                            {
                                DragDropStarted();
                                // DoDragDrop blocks until the drop finishes, and its payload is
                                // the SelectedImages array, the Image[] format that
                                // pnlCanvas_DragDrop accepts.
                                dd=this.DoDragDrop(SelectedImages,DragDropEffects.All);
                                this.Invalidate(); //to update thumbnail

                            }catch{}

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Completes a reorder only in drag mode with a drop target other than the source; any
        /// release then returns to normal mode, which also ends a right-button preview.
        /// </summary>
        private void pnlCanvas_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if(MouseAction==3)
            {
                if(specialImageIndex!=dropIndex && dropIndex!=-1)
                {
                    MoveImage(specialImageIndex,dropIndex);
                    specialImageIndex=-1;
                }

            }
            MouseAction=0;
        }
        #endregion

        private void ImageLister_Load(object sender, System.EventArgs e)
        {
            pnlCanvas.Size = new System.Drawing.Size(this.Width-4,this.Height-8);
        }

        /// <summary>
        /// Removes and reinserts by position, then selects only the destination index; moving index
        /// 0 to 2 in [A, B, C, D] gives [B, C, A, D].
        /// </summary>
        private void MoveImage(int SourceIndex,int DestinationIndex)
        {
            Image SourceImage=myImages[SourceIndex];
            myImages.RemoveAt(SourceIndex);
            myImages.Insert(DestinationIndex,SourceImage);
            selectedImages.Clear();
            selectedImages.Add(DestinationIndex);

        }

        /// <summary>
        /// Leaving the canvas cancels any click, drag or preview mode, though MouseX and MouseY
        /// keep their last values.
        /// </summary>
        private void pnlCanvas_MouseLeave(object sender, System.EventArgs e)
        {
            MouseAction=0;
            this.Invalidate();
        }

        /// <summary>
        /// Appends every image from a dropped Image[] payload; whether a drop happens at all is
        /// decided by the effect DragOver sets.
        /// </summary>
        private void pnlCanvas_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if(e.Data.GetDataPresent(typeof(Image[])))
            {
                Array images=(Array)e.Data.GetData(typeof(Image[]));
                foreach(Image img in images)
                {
                    myImages.Add(img);
                }
                pnlCanvas.Invalidate();
            }
        }

        /// <summary>
        /// Unlike ClearImages, this also clears the changed flag and the picked thumbnail.
        /// </summary>
        public void Reset()
        {
            myImages.Clear();
            selectedImages.Clear();
            // Restores the canvas height that Paint may have grown while laying out many rows.
            pnlCanvas.Height=this.Height-10;
            this.CollectionChanged = false;
            specialImageIndex=-1;
            this.Invalidate();
        }

        /// <summary>
        /// Offers a copy only when drag-in is allowed and the data carries an Image[]; otherwise
        /// the effect is None and no drop occurs.
        /// </summary>
        private void pnlCanvas_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if(DragInAllowed)
            {
                if(e.Data.GetDataPresent(typeof(Image[])))
                    e.Effect=DragDropEffects.Copy;
                else
                    e.Effect=DragDropEffects.None;
            }else
                e.Effect=DragDropEffects.None;
        }

        /// <summary>
        /// Feeds a synthetic left click at (10,10) through the move, down and up handlers. The move
        /// only records the position and queues a repaint, so MouseDown uses MouseOverIndex as the
        /// latest completed paint left it.
        /// </summary>
        public void mouseclicky()
        {
            MouseEventArgs m=new MouseEventArgs(MouseButtons.Left,1,10,10,0);
            this.pnlCanvas_MouseMove(this.pnlCanvas,m);
            this.pnlCanvas_MouseDown(this.pnlCanvas,m);
            this.pnlCanvas_MouseUp(this.pnlCanvas,m);
        }

        /// <summary>
        /// Ctrl state is tracked from key events, and KeyUp clears it on release of any key, not
        /// only Ctrl.
        /// </summary>
        private void pnlCanvas_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(e.Control)
                CtrlPressed=true;
        }

        private void pnlCanvas_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            CtrlPressed=false;
        }

    }
}
