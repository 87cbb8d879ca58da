using App.Strings;
using CurveGeometry;
using Geometry;
using Grids;
using Settings;
using CurveExtraction;
using AssemblyHooks;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LatticeSlicing
{
    public static class LatticeSlicer
    {
        /// <summary>
        /// Генерация координатной сетки на основе кривой из 4-x линий.
        /// Линии делятся на две группы по их направлению.
        /// </summary>
        /// <param name="curve">Кривая, состоящая из 4-x отрезков.</param>
        /// <param name="stepu">Шаг координат по горизонтали.</param>
        /// <param name="stepv">Шаг координат по вертикали.</param>
        /// <param name="symbol">Располагать линии симметрично относительно середины диапазона.</param>
        /// <param name="tolerance">Допуск при определении параллельности.</param>
        /// <param name="newToler">Допуск при проверке расположения линий в плоскости.</param>
        /// <returns>Список линий сетки.</returns>
        public static List<GridType> Slice(Curve2 curve, double stepu, double stepv, bool symbol = true, double tolerance = 1e-06, double newToler = 1e-06)
        {
            // Проверяем, что кривая задана
            if (curve == null)
            {
                Logger.Warn(StringTable.GetString1030());
                return new List<GridType>();
            }
            // Проверяем, что кривая содержит ровно 4 линии
            List<Curve2> segments = GeometryExtensions.GetSegments(curve).ToList();
            // A closed outline is required to have exactly four pieces; open or extra segments
            // give an empty result with a logged count.
            if (segments.Count != 4)
            {
                Logger.Warn(string.Format(StringTable.GetString1031(), segments.Count));
                return new List<GridType>();
            }

            // Приводим все элементы к типу LineSegment
            List<LineSegment> lines = new List<LineSegment>();
            foreach (Curve2 segment in segments)
            {
                // Arcs or other curve kinds end processing, because offsets and directions assume
                // straight segments.
                LineSegment line = segment as LineSegment;
                if (line == null)
                {
                    Logger.Warn(StringTable.GetString1032());
                    return new List<GridType>();
                }
                lines.Add(line);
            }

            // Проверяем, что все линии лежат в плоскости XY
            if (!AreInPlane(lines, newToler))
            {
                Logger.Warn(StringTable.GetString1033());
                return new List<GridType>();
            }

            // Приводим линии к базовой плоскости
            lines = lines.Select(x => ShapeTransforms.ProjectOnto(x, Line2.Reference)).ToList();

            // Разделяем линии на горизонтальные (u) и вертикальные (v)
            List<List<LineSegment>> groups = GroupByDirection(lines, tolerance);

            // Проверяем, что линии разделены на 2 группы
            if (groups.Count != 2)
            {
                Logger.Warn(string.Format(StringTable.GetString1034(), groups.Count));
                return new List<GridType>();
            }

            // Определяем, какая группа горизонтальная, а какая вертикальная
            SortGroups(groups, out List<LineSegment> horizontalLines, out List<LineSegment> verticalLines, tolerance);

            // Собираем все точки из линий для вычисления диапазонов
            var points = lines.SelectMany(x => new[] { x.Start, x.End }).ToList();
            // The bounds are computed for the whole outline but the grid extents come from the
            // per-direction projections, not from this volume.
            BoundingVolume bounds = GeometryExtensions.GetBoundingVolume(points);

            // Вычисляем параметры сетки для горизонтального направления (U)
            List<GridType> uLines = BuildGridLines(horizontalLines, stepu, bounds, true, symbol, newToler);

            // Вычисляем параметры сетки для вертикального направления (V)
            List<GridType> vLines = BuildGridLines(verticalLines, stepv, bounds, false, symbol, newToler);

            // Объединяем результаты
            List<GridType> result = new List<GridType>();
            // U lines come first, then V lines, so callers can rely on letters preceding numbers
            // in the list.
            result.AddRange(uLines);
            result.AddRange(vLines);

            return result;
        }

        /// <summary>
        /// Генерация координатной сетки на основе Curve.
        /// </summary>
        /// <param name="curve">Curve.</param>
        /// <param name="stepu">Шаг координат по горизонтали.</param>
        /// <param name="stepv">Шаг координат по вертикали.</param>
        /// <param name="symbol">Располагать линии симметрично относительно середины диапазона.</param>
        /// <param name="tolerance">Допуск при определении параллельности.</param>
        /// <param name="newToler">Допуск при проверке расположения линий в плоскости.</param>
        /// <returns>Список линий сетки.</returns>
        public static List<GridType> Slice(IConfigurable curve, double stepu, double stepv, bool symbol = true, double tolerance = 1e-06, double newToler = 1e-06)
        {
            // Проверяем, что кривая задана
            if (curve == null)
            {
                Logger.Warn(StringTable.GetString1035());
                return new List<GridType>();
            }

            // Вытаскиваем линии из кривой
            List<Curve2> curves = CurveExploder.ExtractCurves(curve, true).ToList();

            // Проверяем, что получилось хоть что-то
            if (curves.Count == 0)
            {
                Logger.Warn(StringTable.GetString1036());
                return new List<GridType>();
            }

            // Если только одна кривая, то просто передаём её дальше
            if (curves.Count == 1)
            {
                // A single extracted curve is passed on unchanged; it still has to split into four
                // straight segments itself.
                return Slice(curves[0], stepu, stepv, symbol, tolerance, newToler);
            }

            // Если несколько кривых, то объединяем их в одну
            CompositePath path = ArcFactory.JoinCurves(curves);
            return Slice(path, stepu, stepv, symbol, tolerance, newToler);
        }

        /// <summary>
        /// Разделяет линии на группы по направлению.
        /// </summary>
        /// <param name="lines">Список линий для разделения.</param>
        /// <param name="tolerance">Допуск при определении параллельности.</param>
        /// <returns>Список групп параллельных линий.</returns>
        private static List<List<LineSegment>> GroupByDirection(List<LineSegment> lines, double tolerance)
        {
            // Создаём список групп
            List<List<LineSegment>> groups = new List<List<LineSegment>>();

            // Проходим по всем линиям
            foreach (LineSegment line in lines)
            {
                // Получаем вектор направления текущей линии от начала к концу
                Vector3 direction = GeometryExtensions.Direction(line, 1e-06);

                // Флаг: найдена ли подходящая группа для линии
                bool found = false;

                // Проверяем каждую существующую группу
                foreach (List<LineSegment> group in groups)
                {
                    // Получаем вектор первой линии группы
                    Vector3 groupDirection = GeometryExtensions.Direction(group[0], 1e-06);

                    // Если линии параллельны, добавляем в эту группу
                    if (GeometryExtensions.CompareParallel(direction, groupDirection, tolerance) != 0)
                    {
                        group.Add(line);
                        found = true;
                        break;
                    }
                }

                // Если подходящая группа не найдена, создаём новую
                if (!found)
                {
                    groups.Add(new List<LineSegment> { line });
                }
            }

            return groups;
        }

        /// <summary>
        /// Определяет, какая из групп линий горизонтальная, а какая вертикальная.
        /// </summary>
        /// <param name="lineGroups">Список из 2 групп линий.</param>
        /// <param name="horizontalLines">Выходной параметр: группа, направленная ближе к оси X.</param>
        /// <param name="verticalLines">Выходной параметр: вторая группа.</param>
        private static void SortGroups(List<List<LineSegment>> lineGroups, out List<LineSegment> horizontalLines, out List<LineSegment> verticalLines, double toler)
        {
            // Направления первых линий каждой группы
            Vector3 firstDirection = ShapeTransforms.Normalize(GeometryExtensions.Direction(lineGroups[0][0], 1e-06));
            Vector3 secondDirection = ShapeTransforms.Normalize(GeometryExtensions.Direction(lineGroups[1][0], 1e-06));

            Vector3 axisX = Vector3.UnitX; // Ось X для горизонтальных линий
            Vector3 axisY = Vector3.UnitY; // Ось Y для вертикальных линий

            // Вычисляем проекции направления первой группы на оси
            double alongX = Math.Abs(GeometryExtensions.Dot(firstDirection, axisX));
            double alongY = Math.Abs(GeometryExtensions.Dot(firstDirection, axisY));

            // Сравниваем проекции и сортируем
            if (alongX > alongY)
            {
                // Первая группа является горизонтальной
                horizontalLines = lineGroups[0];
                verticalLines = lineGroups[1];
            }
            else
            {
                // Вторая группа является горизонтальной
                horizontalLines = lineGroups[1];
                verticalLines = lineGroups[0];
            }
        }

        /// <summary>
        /// Вычисляет линии сетки для заданного направления.
        /// </summary>
        /// <param name="basisLines">Линии для данного направления (горизонтальные или вертикальные).</param>
        /// <param name="step">Шаг координаты для данного направления.</param>
        /// <param name="bounds">Ограничивающий объём всех точек.</param>
        /// <param name="isUDirection">True - горизонтальное направление (буквенные имена), False - вертикальное (числовые имена).</param>
        /// <param name="symbol">Располагать линии симметрично относительно середины диапазона.</param>
        /// <returns>Список линий сетки.</returns>
        private static List<GridType> BuildGridLines(List<LineSegment> basisLines, double step, BoundingVolume bounds, bool isUDirection, bool symbol, double tolerance)
        {
            // Результирующий список
            List<GridType> result = new List<GridType>();

            // Проверяем количество линий
            if (basisLines.Count != 2)
            {
                Logger.Error(string.Format(StringTable.GetString1037(), basisLines.Count));
                return result;
            }

            // Берём первую линию как базовую для параллельного смещения
            LineSegment baseLine = basisLines[0];
            LineSegment otherLine = basisLines[1];

            // Направление первой линии
            Vector3 direction = ShapeTransforms.Normalize(GeometryExtensions.Direction(baseLine, 1e-06));

            // Нормаль к линии (вектор смещения)
            Vector3 normal = new Vector3
            {
                X = -direction.Y,
                Y = direction.X,
                Z = 0
            };

            // Начальная точка для проекций
            Point2 origin = baseLine.Start;

            // Вычисляем диапазон проекций по нормали для всех линий
            List<double> offsets = new List<double>();
            foreach (LineSegment line in basisLines)
            {
                // Both end points of both lines are measured, so for a slightly non-parallel pair
                // the range covers the widest spread rather than one end.
                offsets.Add(GeometryExtensions.Dot(line.Start - origin, normal));
                offsets.Add(GeometryExtensions.Dot(line.End - origin, normal));
            }
            double minOffset = offsets.Min();
            double maxOffset = offsets.Max();

            // Вычисляем количество линий и начальное смещение
            double range = Math.Abs(maxOffset - minOffset);
            int count;
            double start;

            if (symbol)
            {
                // Симметрично относительно середины диапазона
                double center = (minOffset + maxOffset) / 2;
                double halfRange = range / 2;
                // Only whole steps that fit on each side of the centre are kept, so the grid is
                // always odd in count and symmetric. Example: range 10, step 3 gives halfRange 5,
                // halfCount 1, count 3, offsets centre-3, centre, centre+3.
                int halfCount = (int)Math.Floor(halfRange / step);
                count = 2 * halfCount + 1;
                start = center - halfCount * step;
            }
            else
            {
                // Начиная от крайней линии
                count = (int)Math.Floor(range / step) + 1;
                start = minOffset;
            }

            // Вычисляем проекции по направлению линии для определения длины линий сетки
            List<double> positions = new List<double>();
            foreach (LineSegment line in basisLines)
            {
                positions.Add(GeometryExtensions.Dot(line.Start - origin, direction));
                positions.Add(GeometryExtensions.Dot(line.End - origin, direction));
            }
            // The grid lines span the union of both lines' extents along the direction, so every
            // grid line has the same length and covers both edges.
            double minPosition = positions.Min();
            double maxPosition = positions.Max();

            // Создаём линии сетки
            for (int index = 0; index < count; index++)
            {
                // Offsets grow from start by a fixed step; a zero or negative step is not guarded
                // here, and dividing by zero above gives a non-finite count.
                double offset = start + index * step;
                Point2 lineStart = origin + normal * offset + direction * minPosition;
                Point2 lineEnd = origin + normal * offset + direction * maxPosition;
                LineSegment gridLine = new LineSegment
                {
                    Start = lineStart,
                    End = lineEnd
                };
                GridType grid = new GridType
                {
                    Line = gridLine,
                    Name = isUDirection ? ToColumnName(index) : (index + 1).ToString()
                };
                result.Add(grid);
            }

            return result;
        }

        /// <summary>
        /// Преобразует индекс в имя в формате Excel (A, B, ..., Z, AA, AB, ..., AZ, BA, ...).
        /// </summary>
        /// <param name="index">Индекс (0-based).</param>
        /// <returns>Имя в формате Excel.</returns>
        private static string ToColumnName(int index)
        {
            string name = StringTable.GetEmptyText();
            int value = index;

            // The do-while runs at least once, so index 0 yields A rather than an empty name.
            do
            {
                // value % 26 stays in 0..25 only for non-negative input, which holds because
                // indexes come from a loop counter starting at zero.
                name = ((char)('A' + (value % 26))).ToString() + name;
                // Subtracting one after the division makes the naming bijective, with no zero
                // digit. Example: 25 gives Z and stops; 26 gives A, then 26/26-1 = 0, which
                // prepends A for AA; 27 gives AB.
                value = value / 26 - 1;
            } while (value >= 0);

            return name;
        }

        /// <summary>
        /// Проверяет, что все линии лежат в плоскости XY.
        /// </summary>
        /// <remarks>
        /// Используется для проверки корректности входных данных перед построением сетки.
        /// </remarks>
        private static bool AreInPlane(List<LineSegment> lines, double tolerance)
        {
            foreach (LineSegment line in lines)
            {
                // Only the Z of end points is checked, which is enough for straight segments: a
                // line whose ends lie in the plane lies wholly in it.
                if (Math.Abs(line.Start.Z) > tolerance || Math.Abs(line.End.Z) > tolerance)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
