/*
 * Marks the cell a character wants to act on. It stores the cell in the model's SelectedCell and
 * records highlighted cells: either the single adjacent target or the whole reachable path.
 * Deselect undoes that marking.
 */
using System.Collections.Generic;

using Data.Game;
using Data.World;
using Data.Characters;

namespace Logic.World
{
    public class CellSelector
    {
        // attributes
        private GameModel model;

        // constructor
        public CellSelector(GameModel model) {
            this.model = model;
        }

        public void Select(ICharacter character, Cell cell) {
            // Clearing first means a selection that fails below leaves nothing selected.
            Deselect();

            // An adjacent cell is accepted even when a character stands on it, so it can be picked
            // as an attack target. Only this cell is listed, and its IsHighlighted is not set.
            if (IsAdjacentCell(character, cell)) {
                model.SelectedCell = cell;
                cell.IsSelected = true;
                model.HighlightedCells.Add(cell);
            }
            else {
                List<Cell> path = GetPath(character, cell);

                if (path != null) {
                    model.SelectedCell = cell;
                    cell.IsSelected = true;
                    model.HighlightedCells.AddRange(path);

                    foreach (Cell pathCell in path) {
                        pathCell.IsHighlighted = true;                        
                    }
                }
            }
        }

        private bool IsAdjacentCell(ICharacter character, Cell targetCell) {
            PathFinder pathFinder = new PathFinder(model, true);
            List<Cell> path = pathFinder.FindPath(character.CurrentCell, targetCell, 1);

            if (path != null && path.Count == 1) {
                return true;
            }

            return false;
        }

        private List<Cell> GetPath(ICharacter character, Cell cell) {
            PathFinder pathFinder = new PathFinder(model, false);
            // Speed limits the path length and enemies on the way block it, so an unreachable cell
            // gives null.
            return pathFinder.FindPath(character.CurrentCell, cell, character.CharacterStatistics.Speed);
        }

        public void Deselect() {
            // When SelectedCell is null there is nothing to undo.
            if (model.SelectedCell != null) {
                model.SelectedCell.IsSelected = false;

                foreach (Cell cell in model.HighlightedCells) {
                    cell.IsHighlighted = false;
                }

                model.HighlightedCells.Clear();
                model.SelectedCell = null;
            }
        }
    }
}
