/*
 * Moves one character onto a cell and keeps both links in step: the character's CurrentCell and
 * the cell's Character. It also sets the character's facing. An impassable target cell leaves
 * everything unchanged.
 */
using Data.Characters;
using Data.World;
using Data.Game;

namespace Logic.World {
    public class CharacterMover {
        private ICharacter character;

        public CharacterMover(ICharacter character) {
            this.character = character;
        }

        public void Move(Cell cell) {
            Cell oldCell = character.CurrentCell;

            if (cell.IsPassable) {
                // A character that has not been placed yet has no old cell to vacate.
                if (oldCell != null) {
                    oldCell.Character = null;
                }

                character.CurrentCell = cell;
                cell.Character = character;

                if (oldCell == null || cell == null) {
                    // A first placement faces Down, since there is no earlier cell to compare
                    // with.
                    character.ActivePosition = Position.Down;
                }
                else {
                    ChangeCharacterPosition(oldCell, cell);
                }
            }      
        }

        /// <summary>
        /// Turns in-tile offsets into a world offset, e.g. from cell 0 of tile 1 to the last cell
        /// of tile 0: dx = (NUM_CELLS - 1) + (-1 * NUM_CELLS) = -1, so Left.
        /// </summary>
        private void ChangeCharacterPosition(Cell oldCell, Cell newCell) {
            int dx = newCell.X - oldCell.X; 
            int dy = newCell.Y - oldCell.Y;
            // Tile coordinates differ by one when a step crosses a tile edge, which PathFinder's
            // neighbour lookup allows.
            int tdx = newCell.Tile.X - oldCell.Tile.X;
            int tdy = newCell.Tile.Y - oldCell.Tile.Y;
            dx += (tdx * Tile.NUM_CELLS);
            dy += (tdy * Tile.NUM_CELLS);
            
            // Horizontal movement takes priority over vertical. When both offsets are zero, the
            // facing is left as it was.
            if (dx < 0) {
                character.ActivePosition = Position.Left;
            }
            else if (dx > 0) {
                character.ActivePosition = Position.Right;
            }
            else if (dy < 0) {
                character.ActivePosition = Position.Up;
            }
            else if (dy > 0) {
                character.ActivePosition = Position.Down;
            }
        }
    }
}
