/*
 * Draws a filled arrow pointing up, down, left or right, held as a seven-point polyline built from
 * the tip origin, head width and height, shaft length and direction. Each CreateArrow* method
 * rescales those sizes from the last recorded zoom to the current one and appends the points.
 * Rotate clears the list and calls the builder for the current direction. Draw calls Rotate before
 * painting, so the points are regenerated on every paint, and Move, Resize, the Origine setter and
 * SetArrowLenght work by changing those inputs. Hit testing and handles read the list, and
 * ToAbstractGroup converts the arrow to millimeter report-engine shapes.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using Color = System.Drawing.Color;

#endregion

namespace Velberel.Design.Drawer.Drawers
{
    /// <summary>
    /// The DrawArrow class represents an arrow.
    /// </summary>
    public sealed class DrawArrow : DrawLine
    {
        #region fields
        private const string Tag = "polyline";
        /// <summary>
        /// Seven points in order: tip, two head corners, tip again, shaft start at the head base,
        /// shaft end, shaft start again; handle numbers are these indexes plus one.
        /// </summary>
        private readonly ArrayList _pointArray;
        private Cursor _handleCursor;
        /// <summary>
        /// Tip of the arrow, the point every rebuild starts from.
        /// </summary>
        private PointF _arrowOrigin;
        /// <summary>
        /// Shaft end (point index 5), rescaled with the zoom and reloaded from the list by
        /// SetArrowLenght.
        /// </summary>
        private PointF _arrowEnd;
        /// <summary>
        /// One-based handle number of the shaft end, so its list index is ARROW_END_POSITION - 1 =
        /// 5.
        /// </summary>
        public static readonly int ARROW_END_POSITION = 6;
        /// <summary>
        /// Head width across the shaft, head height along it and shaft length, in pixels; the
        /// defaults apply at zoom 1 and are rescaled on each rebuild.
        /// </summary>
        private float _arrowWidth=10f;
        private float _arrowHeight=10f;
        private float _arrowLenght=20f;
        private float _originalArrowLenght=20f;
        private Direzione _direction;
        /// <summary>
        /// Pointer-press position that SetArrowLenght hit-tests to decide whether the shaft end was
        /// grabbed; it must be set before that call.
        /// </summary>
        public PointF _leftMouseClick = PointF.Empty;
        private bool _moving;
        /// <summary>
        /// Zoom that the current sizes correspond to; starting at (1,1) makes the first rebuild
        /// scale the defaults to the current zoom.
        /// </summary>
        public SizeF _oldscale = new SizeF(1, 1);
        private SizeF _newscale;
        #endregion
        #region Construttore
        #region constructors
        public DrawArrow(IDrawObjectContainer container) : base(container)
        {
            LoadCursor();
            Initialize();
            _pointArray = new ArrayList();
            Fill = Color.Black;
            // With no origin given, the tip sits at (0,0) and the arrow points down.
            CreateArrowDown();
            _oldscale = new SizeF(DrawObject.Zoom, DrawObject.Zoom);
            InitializeName("Arrow");
        }

        /// <summary>
        /// construtto per aggiunta
        /// </summary>
        /// <param name="container"></param>
        /// <param name="origin"></param>
        public DrawArrow(IDrawObjectContainer container, Point origin)
            : base(container)
        {
            LoadCursor();
            Initialize();
            Fill = Color.Black;
            _pointArray = new ArrayList();
            _arrowOrigin = origin;
            CreateArrowDown();
            _oldscale = new SizeF(DrawObject.Zoom, DrawObject.Zoom);
            InitializeName("Arrow");
        }

        /// <summary>
        /// costruttore per caricamento da file di configurazione
        /// </summary>
        /// <param name="container"></param>
        /// <param name="origin"></param>
        public DrawArrow(IDrawObjectContainer container, Point origin, Direzione direction, float lunghezza) : base(container)
        {
            LoadCursor();
            Initialize();
            _direction = direction;
            Fill = Color.Black;
            _pointArray = new ArrayList();
            _arrowOrigin = origin;
            // A length of 0 keeps the default of 20 pixels.
            if (lunghezza != 0) _arrowLenght = lunghezza;
            // A direction outside these four cases leaves the point list empty until the next
            // Rotate, whose default branch builds a downward arrow.
            switch (direction)
            {
                case Direzione.Alto:
                    CreateArrowUp();
                    break;
                case Direzione.Basso:
                    CreateArrowDown();
                    break;
                case Direzione.Sinistra:
                    CreateArrowLeft();
                    break;
                case Direzione.Destra:
                    CreateArrowRight();
                    break;
            }
            _oldscale = new SizeF(DrawObject.Zoom, DrawObject.Zoom);
        }
        #endregion
        #endregion

        public override int HandleCount
        {
            // One handle per polyline point, normally seven.
            get { return _pointArray.Count; }
        }

        [Browsable(false), Category("Dimnesione"), Description("Lunghezza della freccia")]
        public float Lunghezza
        {
            get { return _arrowLenght; }
            // Setting the length does not rebuild the points; the new length shows up at the next
            // Rotate, such as the one at the start of Draw.
            set { _arrowLenght = value; }
        }

        [Browsable(false)]
        public PointF ArrowOrigin
        {
            get { return _arrowOrigin; }
        }

        [Category("Posizione")]
        [TypeConverter(typeof (PointFConverter))]
        [Description("La posizione della punta della freccia")]
        public PointF Origine
        {
            get { return _arrowOrigin; }
            set
            {
                // Moving the tip rebuilds all points around it in the current direction.
                _arrowOrigin = value;
                Rotate(_arrowOrigin);
            }
        }

        [Description("La direzione verso cui punta la freccia")]
        public Direzione Direzione
        {
            get { return _direction; }
            // A new direction takes effect at the next Rotate.
            set { _direction = value; }
        }

        /// <summary>
        /// Adds a description to the inherited thickness; reads and writes pass through to the base
        /// unchanged.
        /// </summary>
        [Description("Lo spessore della freccia")]
        public override int Spessore
        {
            get
            {
                return base.Spessore;
            }
            set
            {
                base.Spessore = value;
            }
        }

        [Browsable(false)]
        public PointF[] ArrowPointsMillimeter
        {
            // Converts each pixel point to millimeters, keeping the order of the point list.
            get
            {
                PointF[] points = new PointF[_pointArray.Count];

                for (int i = 0; i < _pointArray.Count; i++)
                {
                    float x = UnitConverter.PixelsToMillimeterF(((PointF) _pointArray[i]).X);
                    float y = UnitConverter.PixelsToMillimeterF(((PointF) _pointArray[i]).Y);
                    points[i] = new PointF(x, y);
                }
                return points;
            }
        }
        #region override

        /// <summary>
        /// Reports a hit when the point lies inside the widened outline: first each consecutive
        /// polyline segment, then the closed head quadrilateral through points 0 to 3. Widening
        /// with a 2-pixel pen gives the thin lines some tolerance. Expects at least four points.
        /// </summary>
        private bool HitTestForOutLine(PointF[] points, PointF hitPoint)
        {
            bool hitFound = false;
            //set up loop to test each line of polyline
            for (int i = 0; i < HandleCount - 1; i++)
            {
                using (GraphicsPath olPath = new GraphicsPath())
                using (Pen pen = new Pen(Color.Black, 2))
                {
                olPath.AddLine(points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y);
                //we'll add a little 'inflate' to the line just to give it a little slack for a hit
                olPath.Widen(pen);
                using (Region r = new Region(olPath))
                hitFound = r.IsVisible(hitPoint);
                }
                // Stops at the first segment that contains the point.
                if (hitFound)
                    break;
            }

            if (!hitFound)
            {
                using (GraphicsPath olPath = new GraphicsPath())
                using (Pen pen = new Pen(Color.Black, 2))
                {
                olPath.AddLine(points[0].X, points[0].Y, points[1].X, points[1].Y);
                olPath.AddLine(points[1].X, points[1].Y, points[2].X, points[2].Y);
                olPath.AddLine(points[2].X, points[2].Y, points[3].X, points[3].Y);
                olPath.AddLine(points[3].X, points[3].Y, points[0].X, points[0].Y);
                olPath.Widen(pen);
                using (Region r = new Region(olPath))
                hitFound = r.IsVisible(hitPoint);
                }
            }

            return hitFound;
        }
        #endregion

        #region MethodsPrivate

        /// <summary>
        /// Rescales head height, head width, shaft length and shaft end from _oldscale to the
        /// current zoom, which is applied equally on both axes; the length follows the horizontal
        /// scale.
        /// </summary>
        private void RecalcSizeWithZoom()
        {
            _newscale = new SizeF(DrawObject.Zoom, DrawObject.Zoom);

            _arrowHeight = DrawObject.RecalcFloat(_arrowHeight, _newscale.Height, _oldscale.Height);
            _arrowWidth = DrawObject.RecalcFloat(_arrowWidth, _newscale.Width, _oldscale.Width);
            _arrowLenght = DrawObject.RecalcFloat(_arrowLenght, _newscale.Width, _oldscale.Width);
            _arrowEnd = DrawObject.RecalcPoint(_arrowEnd, _newscale, _oldscale);
        }

        /// <summary>
        /// Records the zoom just applied, so the next rebuild scales from it rather than from the
        /// earlier baseline.
        /// </summary>
        private void SetOldScale()
        {
            if (_newscale != _oldscale)
                _oldscale = _newscale;
        }

        /// <summary>
        /// Builds a downward arrow with the head and shaft above the tip. With origin (100,100) and
        /// sizes 10, 10 and 20 the points are (100,100), (95,90), (105,90), (100,100), (100,90),
        /// (100,60), (100,90). It appends, so callers start from an empty list.
        /// </summary>
        private void CreateArrowDown()
        {
            RecalcSizeWithZoom();
            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y));
            _pointArray.Add(new PointF(_arrowOrigin.X - _arrowWidth / 2, _arrowOrigin.Y - _arrowHeight));
            _pointArray.Add(new PointF(_arrowOrigin.X + _arrowWidth / 2, _arrowOrigin.Y - _arrowHeight));
            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y)); //primo punto: punta della freccia

            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y - _arrowHeight));
            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y - (_arrowLenght + _arrowHeight)));
            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y - _arrowHeight));
            SetOldScale();
        }

        /// <summary>
        /// Builds a left-pointing arrow whose head and shaft extend to the right of the tip, in the
        /// same seven-point order as CreateArrowDown.
        /// </summary>
        private void CreateArrowLeft()
        {
            RecalcSizeWithZoom();
            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y));
            _pointArray.Add(new PointF(_arrowOrigin.X + _arrowHeight, _arrowOrigin.Y + _arrowWidth / 2));
            _pointArray.Add(new PointF(_arrowOrigin.X + _arrowHeight, _arrowOrigin.Y - _arrowWidth / 2));
            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y));
            _pointArray.Add(new PointF(_arrowOrigin.X + _arrowHeight, _arrowOrigin.Y));
            _pointArray.Add(new PointF(_arrowOrigin.X + _arrowLenght + _arrowHeight, _arrowOrigin.Y));
            _pointArray.Add(new PointF(_arrowOrigin.X + _arrowHeight, _arrowOrigin.Y));
            SetOldScale();
        }

        /// <summary>
        /// Builds an upward arrow whose head and shaft extend below the tip, so the shaft end is at
        /// origin Y + length + head height.
        /// </summary>
        private void CreateArrowUp()
        {
            RecalcSizeWithZoom();
            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y));
            _pointArray.Add(new PointF(_arrowOrigin.X + _arrowWidth / 2, _arrowOrigin.Y + _arrowHeight));
            _pointArray.Add(new PointF(_arrowOrigin.X - _arrowWidth / 2, _arrowOrigin.Y + _arrowHeight));
            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y)); //primo punto: punta della freccia

            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y + _arrowHeight));
            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y + (_arrowLenght + _arrowHeight)));
            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y + _arrowHeight));
            SetOldScale();
        }

        /// <summary>
        /// Builds a right-pointing arrow whose head and shaft extend to the left of the tip, with
        /// the shaft end at origin X - length - head height.
        /// </summary>
        private void CreateArrowRight()
        {
            RecalcSizeWithZoom();
            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y));
            _pointArray.Add(new PointF(_arrowOrigin.X - _arrowHeight, _arrowOrigin.Y + _arrowWidth / 2));
            _pointArray.Add(new PointF(_arrowOrigin.X - _arrowHeight, _arrowOrigin.Y - _arrowWidth / 2));
            _pointArray.Add(new PointF(_arrowOrigin.X, _arrowOrigin.Y));
            _pointArray.Add(new PointF(_arrowOrigin.X - _arrowHeight, _arrowOrigin.Y));
            _pointArray.Add(new PointF(_arrowOrigin.X - _arrowLenght - _arrowHeight, _arrowOrigin.Y));
            _pointArray.Add(new PointF(_arrowOrigin.X - _arrowHeight, _arrowOrigin.Y));
            SetOldScale();
        }

        /// <summary>
        /// Regenerates the points for the current direction and sets the matching resize cursor.
        /// PointF.Empty means keep the present origin, so a new origin of exactly (0,0) is ignored
        /// too. An unknown direction falls back to a downward arrow and leaves the cursor as it
        /// was.
        /// </summary>
        private void Rotate(PointF newOrigin)
        {
            _pointArray.Clear();
            if (newOrigin != PointF.Empty )
            _arrowOrigin = newOrigin;

            switch (_direction)
            {
                case Direzione.Alto:
                    _handleCursor = Cursors.SizeNS;
                    CreateArrowUp();
                    break;

                case Direzione.Basso:
                    _handleCursor = Cursors.SizeNS;
                    CreateArrowDown();
                    break;

                case Direzione.Sinistra:
                    _handleCursor = Cursors.SizeWE;
                    CreateArrowLeft();
                    break;

                case Direzione.Destra:
                    CreateArrowRight();
                    _handleCursor = Cursors.SizeWE;
                    break;

                default:
                    CreateArrowDown();
                    break;
            }
        }

        /// <summary>
        /// Appends the point as given; the next Rotate, as in Draw, discards it.
        /// </summary>
        public void AddPoint(PointF point)
        {
            _pointArray.Add(point);
        }


        /// <summary>
        /// Changes the shaft length only when the press at _leftMouseClick hit the shaft-end
        /// handle. The change is the straight-line distance from the old shaft end to the release
        /// point, signed by GetSignedLenght. For a downward arrow with its end at (100,60) and
        /// length 20, releasing at (100,50) gives distance 10 and length 30, while releasing at
        /// (100,70) gives length 10.
        /// </summary>
        public void SetArrowLenght(PointF releasePoint)
        {
            var hitTestPos = HitTest(_leftMouseClick);

            if (hitTestPos == ARROW_END_POSITION)
            {
                _arrowEnd = (PointF) _pointArray[ARROW_END_POSITION - 1];
                _originalArrowLenght = _arrowLenght;

                var p1 = _arrowEnd;
                var p2 = releasePoint;
                // Euclidean distance, so a sideways component of the drag also counts toward the
                // change.
                var distanceSquared = Math.Sqrt(Math.Pow(p2.X - p1.X, 2) + Math.Pow((p2.Y - p1.Y), 2));

                _arrowLenght = _originalArrowLenght + GetSignedLenght((float)distanceSquared, _arrowEnd, releasePoint);
                // Places the shaft end at the release point until the next rebuild positions it
                // from the new length.
                _pointArray[ARROW_END_POSITION - 1] = releasePoint;
            }
        }


        /// <summary>
        /// Negates the distance when the release lies on the tip side of the shaft end, so dragging
        /// toward the head shortens the arrow and dragging away lengthens it. Only the coordinate
        /// along the arrow's axis decides the sign; a direction outside the four cases keeps it
        /// positive.
        /// </summary>
        private float GetSignedLenght(float lenght, PointF _arrowEnd, PointF releasePoint)
        {
            switch (Direzione)
            {                
                case Direzione.Basso:
                    //release below arrowend
                    if (releasePoint.Y > _arrowEnd.Y)
                        lenght = -(lenght);
                    break;

                case Direzione.Alto:
                    //release above arrowend
                    if (_arrowEnd.Y > releasePoint.Y)
                        lenght = -(lenght);
                    break;

                case Direzione.Destra:
                    if (_arrowEnd.X<releasePoint.X)
                        lenght = -(lenght);

                    break;

                case Direzione.Sinistra:
                    if (_arrowEnd.X > releasePoint.X)
                        lenght = -(lenght);

                    break;
            }

            return lenght;
        }
        #endregion

        #region Handle Base
        /// <summary>
        /// Default cursor for every handle until Rotate picks one by direction.
        /// </summary>
        private void LoadCursor()
        {
            _handleCursor = Cursors.SizeNS;
        }
        #endregion

        /// <summary>
        /// Converts the given arrow into a report-engine group: a filled black triangle for the
        /// head and a line for the shaft, in millimeters. Points 0 to 2 form the triangle, and the
        /// location chosen per direction is the top-left corner of its bounding box, for example (x
        /// - width/2, y - height) for a downward arrow with tip (x, y). The line runs from the tip
        /// (point 0) to the shaft end (point 5), so it also crosses the head.
        /// </summary>
        public override AbstractGroup ToAbstractGroup(DrawObject obj)
        {
            DrawArrow drawArrow = (DrawArrow) obj;
            PointF[] points = drawArrow.ArrowPointsMillimeter;
            //S1: Spessore iniziale
            float s1 = UnitConverter.PixelsToMillimeter(drawArrow.Spessore);
            // Width and height are truncated to whole pixels before conversion.
            float width = UnitConverter.PixelsToMillimeter((int) _arrowWidth);
            float height = UnitConverter.PixelsToMillimeter((int) _arrowHeight);

            //Triangolo freccia
            GraphicsPath g = new GraphicsPath();
            PointF location = PointF.Empty;
            g.AddPolygon(new[] {points[0], points[1], points[2]});
            switch (drawArrow.Direzione)
            {
                case Direzione.Alto:
                    location = new PointF(points[2].X, points[0].Y);
                    break;
                case Direzione.Basso:
                    location = new PointF(points[1].X, points[1].Y);
                    break;
                case Direzione.Destra:
                    location = new PointF(points[2].X, points[2].Y);
                    break;
                case Direzione.Sinistra:
                    location = new PointF(points[0].X, points[2].Y);
                    break;
            }
            AbstractShape shape = new AbstractShape(AbstractShape.ShapeType.Path);
            shape.ShapePath = g;
            shape.Border = new Border(Border.Bottom, s1); //aggiunto pensllo in ingesso
            shape.Size = new SizeF(width, height);
            shape.Location = location;
            shape.FillColor1 = Color.Black;
            shape.FillColor2 = Color.Black;

            //LineaFreccia
            AbstractLine line = new AbstractLine();
            line.Direction = AbstractLine.Orientation.RtoL; //Direzione linea fisso!!!!
            line.Location = points[0];
            line.EndPoint = points[5];
            line.Border = new Border(Border.All, s1);
            line.BackColor = Color.Black;

            //Group freccia
            AbstractGroup group = new AbstractGroup();
            group.Add(shape);
            group.Add(line);

            return group;
        }

        /// <summary>
        /// Stores in HitOnCircumferance whether the point touches the outline, then returns the
        /// base class's result.
        /// </summary>
        public override int HitTest(PointF point)
        {
            PointF[] points = new PointF[_pointArray.Count];

            for (int i = 0; i < _pointArray.Count; i++)
            {
                points[i] = (PointF) _pointArray[i];
            } 

            HitOnCircumferance = HitTestForOutLine(points, point);

            return base.HitTest(point);
        }

        /// <summary>
        /// Disegna l'oggetto
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g)
        {
            // Rebuilds the points first, so direct edits to the list are replaced. Fills the
            // seven-point polygon with Fill, then strokes the polyline with Stroke and
            // StrokeWidth. Exceptions are logged at Info priority and not rethrown.
            float startX = 0;
            float startY = 0;
            Pen pen = null;
            try
            {
                Rotate(PointF.Empty);
                g.SmoothingMode = SmoothingMode.AntiAlias;

                if (Fill != Color.Empty)//if brush id not null ()
                {
                    PointF[] points = new PointF[_pointArray.Count];

                    for (int i = 0; i < _pointArray.Count; i++)
                    {
                        points[i] = (PointF) _pointArray[i];
                    }
                
                    using (Brush brush = new SolidBrush(Fill))
             
                    g.FillPolygon(brush, points);
             
                }

                pen = new Pen(Stroke, StrokeWidth);
                bool firstPoint = true;
                foreach (PointF pointF in _pointArray)
                {
                    if (firstPoint)
                    {
                        startX = pointF.X;
                        startY = pointF.Y;
                        firstPoint = false;
                        continue;
                    }

                    float endX = pointF.X;
                    float endY = pointF.Y;

                    g.DrawLine(pen, startX, startY, endX, endY);

                    startX = endX;
                    startY = endY;
                }
                pen.Dispose();
            }
            #region Catch
            catch (Exception ex)
            {
                ErrH.Log("DrawArrow", "Draw", ex.ToString(), ErrH._LogPriority.Info);
            }
            #endregion
            finally
            {
                if (pen != null)
                    pen.Dispose();
            }
        }

        /// <summary>
        /// Clamps the one-based handle number into the range 1 to the point count, so 0 returns the
        /// tip and 9 returns the last point of a seven-point arrow.
        /// </summary>
        public override PointF GetHandle(int handleNumber)
        {
            if (handleNumber < 1)
                handleNumber = 1;

            if (handleNumber > _pointArray.Count)
                handleNumber = _pointArray.Count;

            return ((PointF) _pointArray[handleNumber - 1]);
        }

        /// <summary>
        /// Every handle shares the cursor chosen by the last Rotate.
        /// </summary>
        public override Cursor GetHandleCursor(int handleNumber)
        {
            return _handleCursor;
        }

        /// <summary>
        /// Shifts every point by the delta, then takes the new origin from point 0 rounded to whole
        /// pixels; Draw rebuilds from the origin, so without this update it would undo the move.
        /// Convert.ToInt32 rounds halves to even, so a tip at (100.6, 50.5) becomes (101, 50).
        /// </summary>
        public override void Move(float deltaX, float deltaY)
        {
            int length = _pointArray.Count;

            for (int i = 0; i < length; i++)
            {
                PointF move = (PointF) _pointArray[i];
                var newPoint = new PointF(move.X + deltaX, ((PointF) _pointArray[i]).Y + deltaY);
                _pointArray[i] = newPoint;
            }
            //aggiorno origin
            var arrowInitialPoint = (PointF) _pointArray[0];
            _arrowOrigin = new Point(Convert.ToInt32(arrowInitialPoint.X), Convert.ToInt32(arrowInitialPoint.Y));

            Invalidate();
        }

        /// <summary>
        /// Clamps the handle number as GetHandle does and places that point; the next Rotate, as in
        /// Draw, rebuilds the list from origin, direction and length.
        /// </summary>
        public override void MoveHandleTo(PointF point, int handleNumber)
        {
            // at a handle position and move it to the indicated point
            if (handleNumber < 1)
                handleNumber = 1;

            if (handleNumber > _pointArray.Count)
                handleNumber = _pointArray.Count;

            _pointArray[handleNumber - 1] = point;
            Invalidate();
        }

        /// <summary>
        /// Scales only the tip position from oldscale to newscale and rebuilds; the builders
        /// rescale the head and shaft sizes against the zoom.
        /// </summary>
        public override void Resize(SizeF newscale, SizeF oldscale)
        {
            //resize freccia
            Rotate(DrawObject.RecalcPoint(_arrowOrigin, newscale, oldscale));
            Invalidate();
        }

        #region Regione
        /// <summary>
        /// Builds the selection area as the closed polyline through all points in order, then the
        /// region from it. An exception is logged and leaves AreaRegion unchanged.
        /// </summary>
        protected override void CreateObjects()
        {
            try
            {
                AreaPath = new GraphicsPath();
                
                
                	float startX = 0;
			        float startY = 0;
			        bool firstPoint = true;

			        foreach (PointF pointF in _pointArray)
			        {
			            if (firstPoint)
			            {
			                startX = pointF.X;
			                startY = pointF.Y;
			                firstPoint = false;
			                continue;
			            }

			            float endX=pointF.X;
			            float endY=pointF.Y;
				        AreaPath.AddLine(startX, startY, endX, endY);

				         startX = endX;
				         startY = endY;
				    }

                AreaPath.CloseFigure();
                AreaRegion = new Region(AreaPath);
            }
            #region Catch
            catch (Exception ex)
            {
                ErrH.Log("DrawPolygon", "Create", ex.ToString(), ErrH._LogPriority.Info);
            }
            #endregion
        }
        #endregion

        #region cloned

        /// <summary>
        /// Operazione di clone prelegge i miei dati collezionati
        /// </summary>
        /// <returns>Object</returns>
        public override Object Clone()
        {
            // The container constructor builds a default downward arrow, so its points are cleared
            // and replaced by copies of this arrow's points; the origin comes from the copied tip.
            DrawArrow newDrawArrow = new DrawArrow(ParentContainer);
            newDrawArrow._pointArray.Clear();
            for (int i = 0; i < _pointArray.Count; i++)
            {
                PointF point = (PointF) _pointArray[i];
                newDrawArrow._pointArray.Add(new PointF(point.X, point.Y));
            }
            
            newDrawArrow._arrowOrigin = (PointF) newDrawArrow._pointArray[0];
            newDrawArrow._arrowWidth = _arrowWidth;
            newDrawArrow._arrowHeight = _arrowHeight;
            // Copying the zoom baseline makes the clone's next rebuild scale from the same
            // baseline as this arrow.
            newDrawArrow._oldscale = _oldscale;
            newDrawArrow._arrowLenght = _arrowLenght;
            newDrawArrow._direction = _direction;
            newDrawArrow.Spessore = Spessore;
            return newDrawArrow;
        }
        #endregion
    }
}
