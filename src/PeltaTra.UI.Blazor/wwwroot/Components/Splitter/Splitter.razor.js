import { drag } from '../Drag.js';

// Dragging the splitter resizes the element before it: its width for a vertical splitter, which
// stands between side-by-side panes, and its height otherwise.
export function connect(element) {
    element.addEventListener('mousedown', down => {
        const pane = element.previousElementSibling;
        if (!pane) return;
        const vertical = element.classList.contains('vertical');
        const start = vertical ? down.clientX : down.clientY;
        const size = vertical ? pane.offsetWidth : pane.offsetHeight;
        drag(down, e => {
            const length = `${Math.max(size + (vertical ? e.clientX : e.clientY) - start, 0)}px`;
            if (vertical) pane.style.width = length; else pane.style.height = length;
            pane.style.flexShrink = '0';
        });
    });
}
