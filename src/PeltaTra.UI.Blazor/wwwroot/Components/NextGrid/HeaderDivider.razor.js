import { drag } from '../Drag.js';

// Dragging the divider sets the width of the header cell it sits in, and so of its column.
export function setupHeaderDivider(element) {
    element.addEventListener('mousedown', down => {
        const cell = element.closest('th');
        const startX = down.clientX, startWidth = cell.offsetWidth;
        drag(down, e => cell.style.width = cell.style.minWidth = `${Math.max(startWidth + e.clientX - startX, 16)}px`);
    });
}
