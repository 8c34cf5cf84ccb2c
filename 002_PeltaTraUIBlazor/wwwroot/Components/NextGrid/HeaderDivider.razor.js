// Dragging the divider sets the width of the header cell it sits in, and so of its column.
export function setupHeaderDivider(element) {
    element.addEventListener('mousedown', down => {
        const cell = element.closest('th');
        const startX = down.clientX, startWidth = cell.offsetWidth;
        const move = e => cell.style.width = cell.style.minWidth = `${Math.max(startWidth + e.clientX - startX, 16)}px`;
        const up = () => {
            document.removeEventListener('mousemove', move);
            document.removeEventListener('mouseup', up);
        };
        document.addEventListener('mousemove', move);
        document.addEventListener('mouseup', up);
        down.preventDefault();
    });
}
